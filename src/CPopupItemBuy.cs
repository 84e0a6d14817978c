/*
 * Shows a purchase popup that sells one item for rubies, either before a stage or during play.
 * Init_Popup stores the popup kinds and the item, fills the title, description, sprite and price
 * labels, and slides the board in. Click_BuyButton works out the ruby price from the same tables
 * and discount that ApplyBuyBlocks uses for display, then either starts BuyItem or shows a
 * not-enough-rubies message. BuyItem queues the purchase record, waits for the server send, and
 * removes the popup through CMainSceneManager. Closing runs Move_LargeBoard(true), whose tween
 * calls Destroy_Popup by name when it finishes.
 */
using UnityEngine;
using System.Collections;

public class CPopupItemBuy : CBasePopup
{
	public UGUI_CustomText m_UITextTitle;
	public UGUI_CustomText m_UITextDesc;

	public UGUI_CustomText m_UITextItemCost;

	public UGUI_CustomText m_UITextItemAmount;

	/// <summary>
	/// Label for the final price; it is filled only when the discount board is shown, together with
	/// m_UITextItemPrevCost for the price before it.
	/// </summary>
	public UGUI_CustomText m_UITextItemDisCost;

	public UGUI_CustomText m_UITextItemPrevCost;

	/// <summary>
	/// Holds the discounted and previous price labels; ApplyBuyBlocks turns it off only when there
	/// is neither a table discount price nor a stage discount.
	/// </summary>
	public GameObject m_ObjDisCountBoard;

	public GameObject m_ObjSaleMark;

	public PackerSpriteChanger	m_PSCItem;

	/// <summary>
	/// Set by Init_Popup and read again in Click_BuyButton and BuyItem to choose the price source,
	/// the allowed item types and the item type code sent.
	/// </summary>
	Map_Define.emBuyItemPopupType	m_emBuyItemPopupType;
	Map_Define.emBuyItemPopupType2		m_emBuyItemPopupType2;
	Map_Define.emBuyItemType			m_emBuyItemType						= Map_Define.emBuyItemType.emBuyItemType_Brush;

	/// <summary>
	/// Set to true at the end of Init_Popup.
	/// </summary>
	bool	m_bInitPopup			= false;
	/// <summary>
	/// When true, Close_Popup, Click_CloseButton and the in-game buy path all return at once.
	/// </summary>
	bool	m_bTimeFinish			= false;

	/// <summary>
	/// Blocks repeated buy taps: BuyItem sets it and Init_TouchBuy clears it one second after the
	/// purchase finishes.
	/// </summary>
	bool	m_bTouchBuy				= false;

	/// <summary>
	/// Whole-number discount percentage taken from the current stage's map info; zero or less means
	/// no stage discount, and StageReady popups force it to zero.
	/// </summary>
	int		_nSmartDisCount			= 0;
	/// <summary>
	/// Price worked out by Click_BuyButton; BuyItem reports it as the rubies used for in-game
	/// purchases.
	/// </summary>
	int		_nItemPrice				= 0;

	public override void OnInit ()
	{
	}

	public override void OnRenewal()
	{
	}

	public override void Callback_ClosePopup()
	{		
		
	}

	public override void OnScreenChange (emOrientation type)
	{
		
	}

	/// <summary>
	/// Drops references to the UI parts when Unity destroys the component.
	/// </summary>
	void OnDestroy()
	{
		m_UITextTitle					= null;
		m_UITextDesc					= null;
		m_UITextItemCost				= null;
		m_UITextItemDisCost				= null;		
		m_UITextItemPrevCost			= null;

		m_ObjDisCountBoard				= null;
		m_ObjSaleMark					= null;
		
		m_PSCItem						= null;
	}

	/// <summary>
	/// Called by name through Invoke in BuyItem, so renaming it breaks the re-enable of the buy
	/// button.
	/// </summary>
	void Init_TouchBuy()
	{
		m_bTouchBuy						= false;
	}

	/// <summary>
	/// Brings the top UI back when the MapScene level is loaded and no stage-ready popup is open.
	/// It then runs the same closing slide that Close_Popup uses.
	/// </summary>
	void OnClosePopup()
	{
		if (Application.loadedLevelName.Equals("MapScene"))
		{
			if(SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
			{
				if(SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupStageReady == null)
				{
					if(SingletonNotCreate<CGameUITopManager>.Instance != null)
					{
						SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);
					}
				}
			}
			else
			{
				if(SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupStageReady == null)
				{
					if(SingletonNotCreate<CGameUITopManager>.Instance != null)
					{
						SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);
					}
				}
			}
		}

		StartCoroutine(Move_LargeBoard(true));		
	}

	/// <summary>
	/// Must be called once after the popup is created and before any buy tap, since the buy path
	/// reads the popup kinds and item type stored here.
	/// </summary>
	public void Init_Popup(GameObject mParentObj, Map_Define.emBuyItemPopupType mPopupType, Map_Define.emBuyItemPopupType2 mPopupType2, Map_Define.emBuyItemType mType)
	{
		m_emBuyItemPopupType				= mPopupType;
		m_emBuyItemPopupType2				= mPopupType2;
		m_emBuyItemType						= mType;

		// Without the item table there is nothing to price, so the popup closes right away.
		if(SingletonNotCreate<CFileManger>.Instance.listItemInfo == null)
		{
			Close_Popup();
			return;
		}

		// Indexes the stage list with iStage_current - 1, so the current stage number must be 1 or
		// more and within the list.
		if(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_current - 1] != null)
		{
			_nSmartDisCount				= SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_current - 1].iItem_Discount;
		}

		bool	_bSet_Sprite			= true;

		// Cleared first so that only GameIn popups for brush, hammer or butterfly show a quantity.
		m_UITextItemAmount.mText		= string.Empty;
		switch(m_emBuyItemPopupType)
		{
		case Map_Define.emBuyItemPopupType.emBuyItemPopupType_StageReady:
			{
				_nSmartDisCount				= 0;
			}
			break;

		case Map_Define.emBuyItemPopupType.emBuyItemPopupType_GameIn:
			{
				if(m_emBuyItemType == Map_Define.emBuyItemType.emBuyItemType_Brush ||
				   m_emBuyItemType == Map_Define.emBuyItemType.emBuyItemType_Hammer || 
				   m_emBuyItemType == Map_Define.emBuyItemType.emBuyItemType_ButterFly)
				{
					// The item type's integer value is used as the index into listItemInfo, so the
					// enum order must match the table order. The count is passed in with an "x"
					// prefix, giving for example "x3".
					CLocalizeManager.LocalizeLabel(m_UITextItemAmount, "ID_PopupBuyItem_Multiply3", "x" + SingletonNotCreate<CFileManger>.Instance.listItemInfo[(int)m_emBuyItemType].iItem_Count);
				}
			}
			break;
		}
	
		switch (m_emBuyItemType)
		{
		case Map_Define.emBuyItemType.emBuyItemType_Brush:
			{
				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupBuyItem_MagicBrush");				
				
				CLocalizeManager.LocalizeLabel(m_UITextDesc, "ID_PopupBuyItem_Blocks");

				if(_bSet_Sprite == true)
				{
					try	{	m_PSCItem.SetSprite("i_game_item_0");	}
					catch (System.Exception e)	{	Debug.LogError("devlog init_popup error : " + e.StackTrace);	}
				}
			}
			break;
		
		case Map_Define.emBuyItemType.emBuyItemType_Hammer:
			{
				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupBuyItem_MagicHammer");

				CLocalizeManager.LocalizeLabel(m_UITextDesc, "ID_PopupBuyItem_Choice");

				if(_bSet_Sprite == true)
				{
					try	{	m_PSCItem.SetSprite("i_game_item_1");	}
					catch (System.Exception e)	{	Debug.LogError("devlog init_popup error : " + e.StackTrace);	}
				}
			}
			break;
		
		case Map_Define.emBuyItemType.emBuyItemType_ButterFly:
			{
				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupCheckAttend_Hold");
			
				CLocalizeManager.LocalizeLabel(m_UITextDesc, "ID_PopupBuyItem_SaveBlock");

				if(_bSet_Sprite == true)
				{
					try	{	m_PSCItem.SetSprite("i_game_item_2");	}
					catch (System.Exception e)	{	Debug.LogError("devlog init_popup error : " + e.StackTrace);	}
				}
			}
			break;
		
		case Map_Define.emBuyItemType.emBuyItemType_Block:
			{
				// Both branches fill the labels the same way, putting the move count from
				// mcd_itemmoveInfo into the localized title and description formats.
				if(SingletonNotCreate<CMainSceneManager>.Instance.m_bBossStage == true)
				{
					string msg = string.Format(CLocalizeManager.GetLocalizeText("ID_PopupBuyItem_AddMoves"), SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.strItemMove_Count);

					CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupBuyItem_AddMoves", msg);

					msg = string.Format(CLocalizeManager.GetLocalizeText("ID_PopupBuyItem_BlockText1"), SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.strItemMove_Count);
					
					CLocalizeManager.LocalizeLabel(m_UITextDesc, "ID_PopupBuyItem_BlockText1", msg);

					if(_bSet_Sprite == true)
					{
						// Unlike the other three items, this SetSprite call has no try/catch
						// around it.
						m_PSCItem.SetSprite("i_game_item_3");
					}
				}
				else
				{
					string msg = string.Format(CLocalizeManager.GetLocalizeText("ID_PopupBuyItem_AddMoves"), SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.strItemMove_Count);

					CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupBuyItem_AddMoves", msg);
					
					msg = string.Format(CLocalizeManager.GetLocalizeText("ID_PopupBuyItem_BlockText1"), SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.strItemMove_Count);
					
					CLocalizeManager.LocalizeLabel(m_UITextDesc, "ID_PopupBuyItem_BlockText1", msg);
					
					if(_bSet_Sprite == true)
					{
						m_PSCItem.SetSprite("i_game_item_3");
					}
				}
			}
			break;
		}

		// Display uses the table's base ruby price and discount price; Click_BuyButton repeats the
		// same choice so the charged amount matches what is shown.
		ApplyBuyBlocks(SingletonNotCreate<CFileManger>.Instance.listItemInfo[(int)m_emBuyItemType].iItem_ruby, SingletonNotCreate<CFileManger>.Instance.listItemInfo[(int)m_emBuyItemType].iItem_DiscountPrice);

		// Starts the slide-in only after the labels are filled, so the board arrives with its
		// final text.
		StartCoroutine (Move_LargeBoard (false));

		m_bInitPopup							= true;
	}

	/// <summary>
	/// Picks one of four layouts. A table discount price with a stage discount shows the reduced
	/// discount price struck against the discount price. A table discount price alone shows it
	/// against the base price. A stage discount alone shows the reduced base price against the base
	/// price. With neither, only the plain cost label is shown.
	/// </summary>
	void ApplyBuyBlocks(int price, int discountPrice)
	{
		if(discountPrice > 0)
		{
			if(_nSmartDisCount > 0)
			{
				m_ObjSaleMark.SetActive(true);
				m_ObjDisCountBoard.SetActive(true);

				m_UITextItemCost.mText			= string.Empty;

				// The integer product is divided by 100 as a float and the result is truncated.
				// For example, 99 with 15 percent gives 99 - 1485/100 = 84.15, shown as 84.
				float	float_val				= discountPrice - discountPrice * _nSmartDisCount / (float)100;
				int		int_val					= (int)float_val;

				CLocalizeManager.LocalizeLabel(m_UITextItemDisCost, "ID_PopupText_EnoughGold", CExtensionMethods.ToMoneyUnit(int_val.ToString("###,##0")));

				CLocalizeManager.LocalizeLabel(m_UITextItemPrevCost, "ID_PopupText_EnoughGold", CExtensionMethods.ToMoneyUnit(discountPrice.ToString("###,##0")));
			}
			else
			{		
				m_ObjSaleMark.SetActive(true);
				m_ObjDisCountBoard.SetActive(true);

				m_UITextItemCost.mText					= string.Empty;
				
				CLocalizeManager.LocalizeLabel(m_UITextItemDisCost, "ID_PopupText_EnoughGold", CExtensionMethods.ToMoneyUnit(discountPrice.ToString("###,##0")));
				
				CLocalizeManager.LocalizeLabel(m_UITextItemPrevCost, "ID_PopupText_EnoughGold", CExtensionMethods.ToMoneyUnit(price.ToString("###,##0")));
			}
		}
		else
		{
			if(_nSmartDisCount > 0)
			{
				m_ObjSaleMark.SetActive(true);
				m_ObjDisCountBoard.SetActive(true);
				
				m_UITextItemCost.mText					= string.Empty;
				
				// Same reduction applied to the base price. For example, 200 with 10 percent gives
				// 200 - 20 = 180.
				float	float_val						= price - price * _nSmartDisCount / (float)100;
				int		int_val							= (int)float_val;
				
				CLocalizeManager.LocalizeLabel(m_UITextItemDisCost, "ID_PopupText_EnoughGold", CExtensionMethods.ToMoneyUnit(int_val.ToString("###,##0")));
			
				CLocalizeManager.LocalizeLabel(m_UITextItemPrevCost, "ID_PopupText_EnoughGold", CExtensionMethods.ToMoneyUnit(price.ToString("###,##0")));
			}
			else
			{
				// The sale mark is not switched here, so it keeps whatever active state it already
				// had.
				m_ObjDisCountBoard.SetActive(false);
				
				CLocalizeManager.LocalizeLabel(m_UITextItemCost, "ID_PopupText_EnoughGold", CExtensionMethods.ToMoneyUnit(price.ToString("###,##0")));
			}
		}
	}

	/// <summary>
	/// Slides the main board in when isClose is false, or out when it is true. The closing run ends
	/// by destroying the popup.
	/// </summary>
	public IEnumerator Move_LargeBoard(bool isClose)
	{
		TweenPosition		tweenMove				= null;

		if(isClose == false)
		{
			if(SingletonNotCreate<CGameUITopManager>.Instance != null)
			{
				// Hides the top UI while the popup is shown; the closing path and BuyItem bring it
				// back.
				SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(false);
			}

			transform.localPosition			= Vector3.zero;

			// Reuses an existing TweenPosition so that repeated open and close calls do not stack
			// tween components.
			if(_objMainBoard.GetComponent<TweenPosition>() == null)
			{
				tweenMove					= _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tweenMove					= _objMainBoard.GetComponent<TweenPosition>();
			}

			// Resetting before the new from and to values are set restarts the tween at factor
			// zero instead of from wherever an earlier tween stopped.
			tweenMove.ResetToBeginning();				
			tweenMove.from					= new Vector3(00, 2000, 00);
			tweenMove.to					= new Vector3(00, 0000, 00);
			tweenMove.duration				= 0.5f;
			tweenMove.ignoreTimeScale		= false;
			// Curve values are blend factors between from and to. The board starts at y=2000,
			// passes 1.05 at 70% of the time (slightly past centre) and settles at centre.
			tweenMove.animationCurve		= new AnimationCurve(new Keyframe(0.0f, 0.0f, 0f, 0f), new Keyframe(0.7f, 1.05f, 0f, 0f), new Keyframe(1.0f, 1f, 0f, 0f));

			tweenMove.Play();
		}
		else
		{
			if(Application.loadedLevelName.Equals("MapScene"))
			{
				if(SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
				{
					if(SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupStageReady == null)
					{
						if(SingletonNotCreate<CGameUITopManager>.Instance != null)
						{
							SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);
						}
						
						// Gives the top UI a tenth of a second to begin moving before the board
						// leaves.
						yield return new WaitForSeconds(0.1f);
					}
				}
				else
				{
					// Outside the map scene type, a result popup also keeps the top UI hidden.
					if(SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupStageReady == null && 
					   SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupResult == null)
					{
						if(SingletonNotCreate<CGameUITopManager>.Instance != null)
						{
							SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);
						}
						
						yield return new WaitForSeconds(0.1f);
					}
				}
			}

			if(_objMainBoard.GetComponent<TweenPosition>() == null)
			{
				tweenMove					= _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tweenMove					= _objMainBoard.GetComponent<TweenPosition>();
			}

			tweenMove.ResetToBeginning();				
			tweenMove.from					= new Vector3(00, -2000, 00);
			tweenMove.to					= new Vector3(00, 0000, 00);
			tweenMove.duration				= 0.5f;
			tweenMove.ignoreTimeScale		= false;
			// Starts at factor 1 (centre), rises to 1.05 at 30% of the time and ends at factor 0,
			// which puts the board at y=-2000 below the screen.
			tweenMove.animationCurve		= new AnimationCurve(new Keyframe(0.0f, 1.0f, 0f, 0f), new Keyframe(0.3f, 1.05f, 0f, 0f), new Keyframe(1.0f, 0f, 0f, 0f));

			EventDelegate					mLaegePopup				= new EventDelegate();
			// EventDelegate finds the target method by its string name, so Destroy_Popup must keep
			// that name for the popup to be removed when the tween ends.
			mLaegePopup.Set(gameObject.GetComponent<CPopupItemBuy>(), "Destroy_Popup");

			tweenMove.SetOnFinished(mLaegePopup);
			tweenMove.Play();

			CCommonSoundManager.instance.PlayOneShot (CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);

			yield return 0;
		}
	}

	/// <summary>
	/// Both this and Destroy_Popup ask CMainSceneManager to remove the popup; this one is used
	/// right after a purchase, without the closing slide.
	/// </summary>
	void AfterBuyItem_DestroyPopup()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupBuyItem();
	}
	
	void Destroy_Popup()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupBuyItem();
	}

	/// <summary>
	/// Used by code rather than a button, so it plays no click sound.
	/// </summary>
	public void Close_Popup()
	{
		if(m_bTimeFinish == true)
		{
			return;
		}
		
		StartCoroutine(Move_LargeBoard(true));
	}

	/// <summary>
	/// The close sound plays even when m_bTimeFinish blocks the close.
	/// </summary>
	public void Click_CloseButton()
	{	
		CCommonSoundManager.instance.PlayOneShot (CCommonSoundManager.EFFECT_SOUND.Button_Close);		

		if(m_bTimeFinish == true)
		{
			return;
		}

		StartCoroutine(Move_LargeBoard(true));
	}
	
	public void Click_BuyButton()
	{		
		CCommonSoundManager.instance.PlayOneShot (CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

		// A purchase is still pending or finished less than a second ago, so the tap is ignored
		// after its click sound.
		if(m_bTouchBuy == true)
		{
			return;
		}

		// The user's ruby total is a long and is cast to int here for the price comparison.
		int										iRuby				= (int)CFileManger.mcd_userInfo.lUser_ruby;

		_nItemPrice															= 0;
		
		if(m_emBuyItemPopupType == Map_Define.emBuyItemPopupType.emBuyItemPopupType_GameIn)
		{
			if(m_bTimeFinish == true)
			{
				return;
			}

			if(SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo == null)
			{
				return;
			}

			if(SingletonNotCreate<CFileManger>.Instance.listItemInfo == null)
			{
				return;
			}

			// In-game popups sell only brush, hammer and butterfly; any other type does nothing.
			if(m_emBuyItemType != Map_Define.emBuyItemType.emBuyItemType_Brush &&
			   m_emBuyItemType != Map_Define.emBuyItemType.emBuyItemType_Hammer && 
			   m_emBuyItemType != Map_Define.emBuyItemType.emBuyItemType_ButterFly)
			{
				return;
			}

			// For a purchased-induction popup the price comes from the stage's iInduceItemRuby
			// instead of the item table. The same stage percentage is applied, for example 50 with
			// 20 percent gives 40.
			if(m_emBuyItemPopupType2 == Map_Define.emBuyItemPopupType2.emBuyItemPopupType2_PurchasedInduction)
			{
				if(_nSmartDisCount > 0)
				{
					float	float_val		= (float)SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iInduceItemRuby - ((float)SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iInduceItemRuby * _nSmartDisCount/(float)100);
					int		int_val			= (int)float_val;

					_nItemPrice				= int_val;
				}
				else
				{					
					_nItemPrice				= SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iInduceItemRuby;
				}
			}
			else
			{
				// Follows the same order as ApplyBuyBlocks: the discount price if it is above
				// zero, otherwise the base price, then the stage percentage, truncated to an
				// integer.
				if(SingletonNotCreate<CFileManger>.Instance.listItemInfo[(int)m_emBuyItemType].iItem_DiscountPrice > 0)
				{
					if(_nSmartDisCount > 0)
					{
						float	float_val		= (float)SingletonNotCreate<CFileManger>.Instance.listItemInfo[(int)m_emBuyItemType].iItem_DiscountPrice -	((float)SingletonNotCreate<CFileManger>.Instance.listItemInfo[(int)m_emBuyItemType].iItem_DiscountPrice * _nSmartDisCount/(float)100);
						int		int_val			= (int)float_val;
						
						_nItemPrice				= int_val;
					}
					else
					{						
						_nItemPrice				= SingletonNotCreate<CFileManger>.Instance.listItemInfo[(int)m_emBuyItemType].iItem_DiscountPrice;
					}
				}
				else
				{
					if(_nSmartDisCount > 0)
					{
						float	float_val		= (float)SingletonNotCreate<CFileManger>.Instance.listItemInfo[(int)m_emBuyItemType].iItem_ruby - ((float)SingletonNotCreate<CFileManger>.Instance.listItemInfo[(int)m_emBuyItemType].iItem_ruby * _nSmartDisCount/(float)100);
						int		int_val			= (int)float_val;
						
						_nItemPrice				= int_val;
					}
					else
					{						
						_nItemPrice				= SingletonNotCreate<CFileManger>.Instance.listItemInfo[(int)m_emBuyItemType].iItem_ruby;
					}
				}
			}

			// A balance exactly equal to the price is enough.
			if (iRuby >= _nItemPrice)
			{
				StartCoroutine (BuyItem ());
			}
			else
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_NoRuby);
			}
		}
		else
		{
			// Non-GameIn popups go through the same price steps but sell only the block item; taps
			// for any other item type do nothing.
			if(SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo == null)
			{
				return;
			}
			
			if(SingletonNotCreate<CFileManger>.Instance.listItemInfo == null)
			{
				return;
			}
			
			if(m_emBuyItemType == Map_Define.emBuyItemType.emBuyItemType_Block)
			{
				if(m_emBuyItemPopupType2 == Map_Define.emBuyItemPopupType2.emBuyItemPopupType2_PurchasedInduction)
				{
					if(_nSmartDisCount > 0)
					{
						float	float_val		= (float)SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iInduceItemRuby - ((float)SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iInduceItemRuby * _nSmartDisCount/(float)100);
						int		int_val			= (int)float_val;
						
						_nItemPrice				= int_val;
					}
					else
					{					
						_nItemPrice				= SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iInduceItemRuby;
					}
				}
				else
				{
					if(SingletonNotCreate<CFileManger>.Instance.listItemInfo[(int)m_emBuyItemType].iItem_DiscountPrice > 0)
					{
						if(_nSmartDisCount > 0)
						{
							float	float_val		= (float)SingletonNotCreate<CFileManger>.Instance.listItemInfo[(int)m_emBuyItemType].iItem_DiscountPrice -	((float)SingletonNotCreate<CFileManger>.Instance.listItemInfo[(int)m_emBuyItemType].iItem_DiscountPrice * _nSmartDisCount/(float)100);
							int		int_val			= (int)float_val;
							
							_nItemPrice				= int_val;
						}
						else
						{						
							_nItemPrice				= SingletonNotCreate<CFileManger>.Instance.listItemInfo[(int)m_emBuyItemType].iItem_DiscountPrice;
						}
					}
					else
					{
						if(_nSmartDisCount > 0)
						{
							float	float_val		= (float)SingletonNotCreate<CFileManger>.Instance.listItemInfo[(int)m_emBuyItemType].iItem_ruby - ((float)SingletonNotCreate<CFileManger>.Instance.listItemInfo[(int)m_emBuyItemType].iItem_ruby * _nSmartDisCount/(float)100);
							int		int_val			= (int)float_val;
							
							_nItemPrice				= int_val;
						}
						else
						{						
							_nItemPrice				= SingletonNotCreate<CFileManger>.Instance.listItemInfo[(int)m_emBuyItemType].iItem_ruby;
						}
					}
				}

				if (iRuby >= _nItemPrice)
				{
					StartCoroutine (BuyItem ());
				}
				else
				{
					SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_NoRuby);
				}
			}
		}
	}

	/// <summary>
	/// Coroutine for one purchase. It builds the record, waits for the server send, then restores
	/// the UI and removes the popup. m_bTouchBuy stays true for the whole run and for one second
	/// after it.
	/// </summary>
	IEnumerator BuyItem()
	{
		m_bTouchBuy						= true;				

		CFileManger.mcd_SendBuyItem					data			= new CFileManger.mcd_SendBuyItem();
		
		// Local time as a "yyyy-MM-dd HH:mm:ss" string.
		data.strBuy_time							= System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		   
		data.strCountry_code						= SingletonNotCreate<CLocaleManager>.Instance.m_strCountryCode;

		if(m_emBuyItemPopupType == Map_Define.emBuyItemPopupType.emBuyItemPopupType_GameIn)
		{
			data.iItem_type							= 150;
			data.iItem_index						= Map_Define.SwitchItemTypeIndexByBuyItemType(m_emBuyItemType , m_emBuyItemPopupType);
			
			data.iGet_gold							= 0;
			data.iGet_heart							= 0;
			
			// In-game purchases report the price Click_BuyButton worked out, including any
			// induction price and stage discount.
			data.iUse_ruby							= _nItemPrice;
			data.iUse_gold							= 0;
		}
		else
		{
			data.iItem_type							= 100;
			data.iItem_index						= Map_Define.SwitchItemTypeIndexByBuyItemType(m_emBuyItemType , m_emBuyItemPopupType);
			
			data.iGet_gold							= 0;
			data.iGet_heart							= 0;
			
			// Here the ruby amount is read again from the item table, the discount price if above
			// zero otherwise the base price, without using _nItemPrice or the stage percentage.
			if(SingletonNotCreate<CFileManger>.Instance.listItemInfo[(int)m_emBuyItemType].iItem_DiscountPrice > 0)
			{
				data.iUse_ruby						= SingletonNotCreate<CFileManger>.Instance.listItemInfo[(int)m_emBuyItemType].iItem_DiscountPrice;
			}
			else
			{
				data.iUse_ruby						= SingletonNotCreate<CFileManger>.Instance.listItemInfo[(int)m_emBuyItemType].iItem_ruby;
			}
			
			data.iUse_gold							= 0;
		}

		// The record is queued in CFileManger before the send, which is started with false as its
		// argument.
		SingletonNotCreate<CFileManger>.Instance.AddSendBuyItem(data);

		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);

		// Waits for the send coroutine to finish while the indicator is shown; the indicator is
		// hidden afterwards whatever the send did.
		yield return StartCoroutine(Singleton<CDataManager>.Instance.SendBuyItemDataToSever(false));

		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);

		// Same top-UI restore as OnClosePopup, needed because this path removes the popup without
		// running the closing slide.
		if(Application.loadedLevelName.Equals("MapScene"))
		{
			if(SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
			{
				if(SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupStageReady == null)
				{
					if(SingletonNotCreate<CGameUITopManager>.Instance != null)
					{
						SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);
					}
				}
			}
			else
			{
				if(SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupStageReady == null)
				{
					if(SingletonNotCreate<CGameUITopManager>.Instance != null)
					{
						SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);
					}
				}
			}
		}

		AfterBuyItem_DestroyPopup();

		// Called by name after a one-second delay, so Init_TouchBuy must keep its name for buying
		// to be re-enabled.
		Invoke("Init_TouchBuy", 1f);

		yield return 0;
	}
}
