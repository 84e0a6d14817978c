/*
 * Runs the stage-clear result popup. It slides the board in, fills the level, score, gold and
 * boss-bonus labels, and plays star tweens and particle bursts that match the star count. It also
 * loads the friend ranking into a scroller. When a button is pressed, it writes shared state
 * (MyInfo.iResult_Index, CFileManger.mcd_userInfo.iStage_current and flags on CMainSceneManager)
 * before sliding the board back out. Init_Popup must run after the game result is stored in
 * CFileManger.mcd_gameResultnew, and each later step is chained from a tween finish callback, a
 * coroutine or a timed Invoke. Buttons do nothing until Init_Touch fires, and only the first
 * accepted press is handled. When the exit tween finishes, it either opens the stage-ready popup
 * (iResult_Index 2) or loads the map scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;
using SimpleJSON;

public class CPopupResultClear : CBasePopup
{
	/// <summary>
	/// LoadDataFriend fills this with the friend stage entries, and Start attaches the selection
	/// callback.
	/// </summary>
	public EnhancedScroller verticalScrollerFriend;

	public UGUI_CustomText	m_UITextLevelText;			//레벨 텍스트
	public UGUI_CustomText m_UITextRePlay;				//재시작 텍스트
	public UGUI_CustomText m_UITextNext;				//다음스테이지 텍스트
	public UGUI_CustomText m_UITextScore;				//게임스코어
	public UGUI_CustomText m_UITextGoldCount;			//총 발생한 골드
	public UGUI_CustomText m_UITextScoreText;
	public UGUI_CustomText m_UITextGoldText;
	public UGUI_CustomText m_UITextMyRank;
	public UGUI_CustomText m_UITextAllRank;

	public PackerSpriteChanger m_PSCMyButton;
	public PackerSpriteChanger m_PSCAllButton;

	/// <summary>
	/// Built in Awake from the next-stage label so that Init_Popup can grey that label out when no
	/// next stage exists.
	/// </summary>
	FontProperty _FpButtonNextText;
	public Button m_ButtonNextStage;					//다음스테이지
	 
	/// <summary>
	/// Star outlines; Show_Star enables every non-null entry before the filled stars are tweened.
	/// </summary>
	public Image[] m_SpriteStarShape;
	/// <summary>
	/// Filled stars; Move_LargeBoard sets their scale to zero and Show_Star(int) scales the earned
	/// ones back up.
	/// </summary>
	public Image[] m_SpriteStar;
	/// <summary>
	/// Particle effects read by index 0 to 5 in the six Show_Effect methods, so a three-star result
	/// needs at least six entries.
	/// </summary>
	public GameObject[] m_EffectStar;

	public GameObject m_ObjGuestBoard;
	public UGUI_CustomText m_UITextGuestMessage;
	public GameObject m_ObjBossBonus;		// 보스 스테이지일 경우 비어 보이지 않도록 설정
	public UGUI_CustomText m_UITextBonus;

	private JSONArray jaMissionInfo;
	/// <summary>
	/// Becomes false in Init_Popup when the stage's line number reaches iMaxStage; it gates the
	/// next button and selects branches in the restart and close handlers.
	/// </summary>
	private bool m_bPossibleNext = true;
	private bool m_bTouch = false;
	/// <summary>
	/// Ranking tab state: 0 means the player's own row is selected and 1 means the top of the list;
	/// SpriteChangeOn mirrors it.
	/// </summary>
	private int _nRankIndex = 0;
	/// <summary>
	/// AfterGame_AniClosePopup picks a path from this value: 0, 2, or any other value.
	/// </summary>
	private int m_nCloseIndex = -1;
	/// <summary>
	/// Cast directly from the result's iStage_clean integer.
	/// </summary>
	private Map_Define.emResultPopupType m_emResultPopupType = Map_Define.emResultPopupType.emResultPopupType_Win;
	private FriendInfo _SelectFriend = new FriendInfo();
	/// <summary>
	/// Stays false until Init_Touch runs, and every click handler returns early while it is false.
	/// </summary>
	private bool m_bButtonInit = false;
	/// <summary>
	/// The first accepted press of next, restart or close sets this latch, so later presses of any
	/// of the three return early.
	/// </summary>
	private bool m_bPushButton = false;
	/// <summary>
	/// Result copied in Init_Popup; Show_Star reads iGetStar from it.
	/// </summary>
	private CFileManger.mcd_newGameResult m_SendResult;
	private bool already_Friend = false;
	/// <summary>
	/// Row of the player's own entry in the friend list, kept as a float because the scroller's
	/// Reload and JumpToIndex take one; it stays 0 if no entry matches.
	/// </summary>
	private float _fMyIndex = 0;
	private int _nStartGold = 0;




	public GameObject ObjFacebookReward;				
	public UGUI_CustomText UIText_FacebookRewardCount;
	public UGUI_CustomText UIText_FacebookConnect;
	public GameObject ObjInviteBoard;
	public UGUI_CustomText UIText_ASKFriends;

	#region init
	/// <summary>
	/// The base-popup hooks are left empty; the popup is driven by Init_Popup, tween callbacks and
	/// the button handlers.
	/// </summary>
	public override void OnInit()
	{

	}
	public override void OnRenewal()
	{
	}
	public override void Callback_ClosePopup()
	{
	}
	public override void OnScreenChange( emOrientation type )
	{
	}
	#endregion

	void Awake()
	{
		// The label wrapper must exist before Init_Popup so that it can recolor the next-stage
		// text when the final stage is cleared.
		_FpButtonNextText = new FontProperty( m_UITextNext.transform );
		m_bButtonInit = false;
		m_bTouch = true;
	}

	void Start()
	{
		verticalScrollerFriend.itemSelected = VerticalItemFriendSelected;
	}

	public void Click_FacebookButton()
	{
		// Starts the in-game login coroutine on the login wrapper singleton, passing true and
		// false.
		StartCoroutine( SingletonNotCreate<CLoginWrapper>.Instance.CorLoginInGame(true, false) );
	}

	private void VerticalItemFriendSelected(ListItemBase listItemBase)
	{
		// The as cast yields null when the item is not a FriendInfo, so _SelectFriend can become
		// null here.
		FriendInfo _friend = listItemBase as FriendInfo;
		_SelectFriend = _friend;
	}

	private void OnDestroy()
	{
		// Stops this component's running coroutines, such as the star animation, before the
		// serialized references are dropped.
		StopAllCoroutines();

		m_UITextLevelText = null;
		m_UITextRePlay = null;
		m_UITextNext = null;
		m_UITextScore = null;
		m_UITextMyRank = null;
		m_UITextAllRank = null;
		m_PSCMyButton = null;
		m_PSCAllButton = null;
		_FpButtonNextText = null;

		m_ButtonNextStage = null;
		m_SpriteStarShape = null;
		m_SpriteStar = null;
		m_EffectStar = null;

		m_UITextScoreText = null;
		m_UITextGoldText = null;
	}

	//버튼 초기화
	void Init_Touch()
	{
		// Called by name through Invoke 0.6 seconds after Init_Popup; this is slightly longer than
		// the 0.5-second slide-in, so a tap made while the board is still moving is ignored.
		m_bButtonInit = true;
	}

	//초기화
	public void Init_Popup()
	{
		// Places the board at x -1500, the same point the slide-in tween starts from, so the first
		// frame shows no jump.
		_objMainBoard.transform.localPosition = new Vector3( -1500.0f,  0.0f, 0.0f );
		// Clears the flag that OnReStartClick may set, so a value left from an earlier popup does
		// not carry over.
		SingletonNotCreate<CMainSceneManager>.Instance.m_bReStartNext = false;
		SingletonNotCreate<CHelpBox>.Instance.traOne = null;
		SingletonNotCreate<CHelpBox>.Instance.traTwo = null;
		SingletonNotCreate<CHelpBox>.Instance.traTwo2 = null;

		CLocalizeManager.LocalizeLabel(m_UITextMyRank, "ID_PopupStageBase_MyRank");
		CLocalizeManager.LocalizeLabel(m_UITextAllRank, "ID_PopupStageBase_AllRank");
		CLocalizeManager.LocalizeLabel(m_UITextRePlay, "ID_PopupResult_Replay");
		CLocalizeManager.LocalizeLabel(m_UITextNext, "ID_PopupResult_Next");
		CLocalizeManager.LocalizeLabel(m_UITextScoreText, "ID_ResultClear_ScoreText");
		CLocalizeManager.LocalizeLabel(m_UITextGoldText, "ID_ResultClear_GoldText");

		m_SendResult = SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew;

		// The current stage comes from the result, and later code reads
		// listStageMapInfo[iStage_current - 1] from it.
		CFileManger.mcd_userInfo.iStage_current = m_SendResult.iStage_no;

		// nStageIndex is 1-based. When CRule reports the stage outside the list, the value becomes
		// CRule.OutOfRangeGetInt plus one, and a result of 0 is raised to 1; for example, -1
		// becomes 0 and then 1, so the [nStageIndex - 1] reads below use entry 0 rather than -1.
		int nStageIndex = 0;
		if (!CRule.OutOfRange(CFileManger.mcd_userInfo.iStage_current, SingletonNotCreate<CFileManger>.Instance.listStageMapInfo))
		{
			nStageIndex = CFileManger.mcd_userInfo.iStage_current;
		}
		else
		{
			nStageIndex = CRule.OutOfRangeGetInt(CFileManger.mcd_userInfo.iStage_current, SingletonNotCreate<CFileManger>.Instance.listStageMapInfo) + 1;
			if (nStageIndex == 0)
				nStageIndex++;
		}

		//레벨 표시
		int nSetLevelText = int.Parse(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageIndex - 1].strLine_Number);

		// The shown level number comes from int.Parse of the entry's strLine_Number, which throws
		// a FormatException if that text is not an integer.
		CLocalizeManager.LocalizeLabel(m_UITextLevelText, "ID_PopupResult_Level", CLocalizeManager.GetLocalizeText("ID_PopupResult_Level") + "  " + nSetLevelText );

		//다음스테이지가 없다면?

		if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageIndex - 1].iLine_Number >= SingletonNotCreate<CFileManger>.Instance.mcd_defineStageInfo.iMaxStage)
		{
			// Reached when the entry's iLine_Number is at or above iMaxStage. The button stays
			// clickable but looks disabled: grey label, no transition and a half-transparent grey
			// tint. OnNextStartClick checks this flag instead.
			m_bPossibleNext = false;
			
			_FpButtonNextText.SetColor(Map_Define.COLOR_BTN_LABEL_DISABLE, Map_Define.COLOR_BTN_LABEL_DISABLE_OUTLINE, Map_Define.COLOR_BTN_LABEL_DISABLE_SHADOW);	

			m_ButtonNextStage.transition = Selectable.Transition.None;
			m_ButtonNextStage.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);


		}


		// Records the result type; the rest of this method does not read it.
		m_emResultPopupType = (Map_Define.emResultPopupType)m_SendResult.iStage_clean;

		// The guest board and the Facebook prompt appear only when the player is not logged in
		// with Facebook.
		if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin == false)
		{
			m_ObjGuestBoard.SetActive(true);

			//추가: 페이스북
			CLocalizeManager.LocalizeLabel(UIText_FacebookConnect, "ID_PopupSetting_Connect");

			// While the encrypted "FirstFacebook" value is still its default "0", the reward
			// message is shown, the connect label is moved aside, and the reward count text is
			// filled with 20.
			if( CEncPlayerPreData.GetEncString("FirstFacebook", "0").Equals("0") )
			{
				CLocalizeManager.LocalizeLabel(m_UITextGuestMessage, "ID_PopupShowMail_RewardFacebookConnect");
				UIText_FacebookConnect.transform.localPosition = new Vector3(55.0f, 3.0f, 0.0f);
				ObjFacebookReward.SetActive(true);

				if( UIText_FacebookRewardCount != null )
				{
					CLocalizeManager.LocalizeLabel(UIText_FacebookRewardCount, "ID_PopupSetting_FBGiftCount", "20");
				}

			}
			else
			{
				ObjFacebookReward.SetActive(false);
				CLocalizeManager.LocalizeLabel(m_UITextGuestMessage, "ID_KakaoGuest_PopupGuestMessage");
			}
		}

		CGameSoundManager.instance.PlayOneShot( CGameSoundManager.EFFECT_SOUND.GameClear );

		//플레이스코어
		int _nShowPlayScore = SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iPlay_score + SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iBonus_score;
		// The shown score is the play score plus the bonus score, formatted with thousands
		// separators before ToMoneyUnit; for example, 12000 plus 3000 formats as "15,000", and 0
		// formats as "0".
		CLocalizeManager.LocalizeLabel(m_UITextScore, "ID_PopupResult_PlayScore", _nShowPlayScore.ToString("###,##0").ToMoneyUnit() );

		//획득한 골드 연출
		_nStartGold = 0;
		// The gold label shows CFileManger.m_lDisPlayGold; _nStartGold is only reset to zero here.
		CLocalizeManager.LocalizeLabel(SingletonNotCreate<CFileManger>.Instance.m_lDisPlayGold.ToString("###,##0"), m_UITextGoldCount);

		// Stage index 15 has its own branch and reads entry 14. A clear count of exactly 1,
		// meaning the first clear, sets both episode-clear flags on the scene manager.
		if (nStageIndex == 15)
		{
			if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[15 - 1].iStage_ClearCount == 1)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.m_bEpisodeClear = true;
				SingletonNotCreate<CMainSceneManager>.Instance.m_bFirstEpisodeClear = true;

				if (m_bPossibleNext)
				{
					m_bTouch = false;
				}
			}
			else
			{
				m_bTouch = false;
			}
		}
		else
		{
			// Boss stages (iBoss_Type above 0) show the bonus panel with "+bonus"; the episode
			// flags then depend on iEpisode_Open.
			if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageIndex - 1].iBoss_Type > 0)		// 보스 스테이지일 경우
			{
				// 보스 스테이지일 경우 보너스 점수 표시
				m_ObjBossBonus.SetActive( true );
				CLocalizeManager.LocalizeLabel("+" + SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iBonus_score.ToString("###,##0").ToMoneyUnit(), m_UITextBonus );

				// When iEpisode_Open is 0, a first clear sets both episode-clear flags;
				// nBossstagenumber is the same entry as nStageIndex - 1.
				if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageIndex - 1].iEpisode_Open == 0)
				{
					int nBossstagenumber = nStageIndex - 1;
					if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nBossstagenumber].iStage_ClearCount == 1)
					{
						SingletonNotCreate<CMainSceneManager>.Instance.m_bEpisodeClear = true;
						SingletonNotCreate<CMainSceneManager>.Instance.m_bFirstEpisodeClear = true;

						if (m_bPossibleNext)
						{
							m_bTouch = false;
						}
					}
					else
					{
						m_bTouch = false;
					}
				}
				else
				{
					// When iEpisode_Open is not 0, a first clear of the boss stage sets only
					// m_bEpisodeClear and leaves m_bFirstEpisodeClear unchanged.
					if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageIndex - 1].iStage_ClearCount == 1)
					{
						if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageIndex - 1].iBoss_Type > 0)
						{
							if (nStageIndex == 0)
							{
								m_bTouch = false;
							}
							else
							{
								SingletonNotCreate<CMainSceneManager>.Instance.m_bEpisodeClear = true;
								if (m_bPossibleNext)
								{
									m_bTouch = false;
								}

								if (nStageIndex >= SingletonNotCreate<CFileManger>.Instance.mcd_defineStageInfo.iMaxStage)
								{
									m_bTouch = false;
								}
							}
						}
						else
						{
							m_bTouch = false;
						}
					}
					else
					{
						m_bTouch = false;
					}
				}
			}
			else
			{
				// For stages without a boss, the inner iBoss_Type test cannot pass, so this branch
				// only clears m_bTouch.
				if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageIndex - 1].iStage_ClearCount == 1)
				{
					if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageIndex - 1].iBoss_Type > 0)
					{
						if (nStageIndex == 0)
						{
							m_bTouch = false;
						}
						else
						{
							SingletonNotCreate<CMainSceneManager>.Instance.m_bEpisodeClear = true;
							if (m_bPossibleNext)
							{
								m_bTouch = false;
							}

							if (nStageIndex >= SingletonNotCreate<CFileManger>.Instance.mcd_defineStageInfo.iMaxStage)
							{
								m_bTouch = false;
							}
						}
					}
					else
					{
						m_bTouch = false;
					}
				}
				else
				{
					m_bTouch = false;
				}
			}
		}

		// Starts the slide-in; star and ranking display follow from the tween's finish callback,
		// Move_GameUITop.
		Move_LargeBoard();

		//시작클릭 방지 초기화
		Invoke("Init_Touch", 0.6f);
	}

	private IEnumerator CorSuccessAnimation()
	{
		// Waits 0.3 seconds after the board lands before the stars appear.
		yield return new WaitForSeconds(0.3f);

		Show_Star();

		yield return 0;

	}

	private void Show_Star()
	{
		if (m_SpriteStarShape != null)
		{
			for (int i = 0; i < m_SpriteStarShape.Length; i++)
			{
				if (m_SpriteStarShape[i] != null)
					m_SpriteStarShape[i].enabled = true;
			}
		}

		// Any iGetStar value other than 1, 2 or 3 leaves only the outlines showing. Three stars
		// add a second burst wave at 1.4 to 1.6 seconds, using effects 3 to 5.
		if (m_SendResult.iGetStar == 1)
		{
			//이펙트 출력

			Show_Star(1);

			Invoke("Show_Effect_1", 0.5f);
		}
		else if (m_SendResult.iGetStar == 2)
		{
			//이펙트 출력

			Show_Star(2);

			Invoke("Show_Effect_1", 0.5f);
			Invoke("Show_Effect_2", 0.7f);

		}
		else if (m_SendResult.iGetStar == 3)
		{
			//이펙트 출력

			Show_Star(3);

			Invoke("Show_Effect_1", 0.5f);
			Invoke("Show_Effect_2", 0.7f);
			Invoke("Show_Effect_3", 0.9f);

			Invoke("Show_Effect_1_1", 1.4f);
			Invoke("Show_Effect_2_1", 1.5f);
			Invoke("Show_Effect_3_1", 1.6f);
		}
	}

	private void Show_Star( int nIndex )
	{
		// Adds a TweenScale from zero to full size to each of the first nIndex stars. Each has a
		// 0.2-second delay, and the durations grow 0.2 seconds per star: with nIndex 3 they are
		// 0.6, 0.8 and 1.0 seconds. Stars beyond nIndex stay at scale zero.
		int nOut = nIndex;
		float fDelay = 0.6f;

		for (int i = 0; i < m_SpriteStar.Length; i++)
		{
			if (i < nOut)
			{
				m_SpriteStar[i].gameObject.AddComponent<TweenScale>();
				m_SpriteStar[i].gameObject.GetComponent<TweenScale>().from = new Vector3(0.0f, 0.0f, 0.0f);
				m_SpriteStar[i].gameObject.GetComponent<TweenScale>().to = new Vector3(1.0f, 1.0f, 1.0f);
				m_SpriteStar[i].gameObject.GetComponent<TweenScale>().delay = 0.2f;
				m_SpriteStar[i].gameObject.GetComponent<TweenScale>().duration = fDelay;
				fDelay = fDelay + 0.2f;
			}
		}
	}

	private void Show_Effect_1()
	{
		// Each effect is skipped while a boast or survey popup exists, so no particles or sound
		// play over them; Move_GameUITop can create the survey popup just before these timers
		// fire.
		if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupBoast != null)
			return;

		if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupServey != null)
			return;

		m_EffectStar[0].GetComponent<ParticleSystem>().Play();

		CGameSoundManager.instance.PlayOneShot( CGameSoundManager.EFFECT_SOUND.Star_Boom );
	}

	private void Show_Effect_2()
	{
		if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupBoast != null)
			return;

		if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupServey != null)
			return;

		m_EffectStar[1].GetComponent<ParticleSystem>().Play();

		CGameSoundManager.instance.PlayOneShot( CGameSoundManager.EFFECT_SOUND.Star_Boom );
	}

	private void Show_Effect_3()
	{
		if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupBoast != null)
			return;

		if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupServey != null)
			return;

		m_EffectStar[2].GetComponent<ParticleSystem>().Play();

		CGameSoundManager.instance.PlayOneShot( CGameSoundManager.EFFECT_SOUND.Star_Boom );
	}

	private void Show_Effect_1_1()
	{
		if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupBoast != null)
			return;

		if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupServey != null)
			return;

		// Effects 4 to 6 belong to the three-star second wave and use particle indices 3 to 5.
		m_EffectStar[3].GetComponent<ParticleSystem>().Play();

		CGameSoundManager.instance.PlayOneShot( CGameSoundManager.EFFECT_SOUND.Star_Boom );
	}

	private void Show_Effect_2_1()
	{
		if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupBoast != null)
			return;

		if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupServey != null)
			return;

		m_EffectStar[4].GetComponent<ParticleSystem>().Play();

		CGameSoundManager.instance.PlayOneShot( CGameSoundManager.EFFECT_SOUND.Star_Boom );
	}

	private void Show_Effect_3_1()
	{
		if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupBoast != null)
			return;

		if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupServey != null)
			return;

		m_EffectStar[5].GetComponent<ParticleSystem>().Play();

		CGameSoundManager.instance.PlayOneShot( CGameSoundManager.EFFECT_SOUND.Star_Boom );
	}

	public void Move_LargeBoard()
	{
		//별을 기본지점으로 위치시키고
		for (int i = 0; i < m_SpriteStar.Length; i++)
		{
			// Hides every star so that only the ones Show_Star tweens become visible.
			m_SpriteStar[i].transform.localScale = Vector3.zero;
		}

		//큰 Net을 실제위치로 이동시킨다. 
		this.transform.localPosition = Vector3.zero;
		// Reuses an existing TweenPosition on the board, or adds one, then resets it before
		// setting new values.
		TweenPosition tweenMove = null;
		if (_objMainBoard.GetComponent<TweenPosition>() == null)
		{
			tweenMove = _objMainBoard.AddComponent<TweenPosition>();
		}
		else
		{
			tweenMove = _objMainBoard.GetComponent<TweenPosition>();
		}
		tweenMove.ResetToBeginning();
		tweenMove.from = new Vector3(-1500.0f,  0.0f, 0.0f);
		tweenMove.to = new Vector3(0.0f, 0.0f, 0.0f);
		tweenMove.duration = 0.5f;
		tweenMove.ignoreTimeScale = false;
		// The curve overshoots to 1.05 at 70% of the 0.5 seconds, which puts the board about 75
		// units past its final x of 0, and then settles.
		tweenMove.animationCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 0.0f),
													  new Keyframe(0.7f, 1.05f, 0.0f, 0.0f),
													  new Keyframe(1.0f, 1.0f, 0.0f, 0.0f));

		// The finish callback calls Move_GameUITop by name on this component.
		EventDelegate mOnFinished = new EventDelegate();
		mOnFinished.Set(this.gameObject.GetComponent<CPopupResultClear>(), "Move_GameUITop");
		tweenMove.SetOnFinished(mOnFinished);
		tweenMove.Play();
	}


	private bool Check_Servey( int nStage )
	{
		// Returns true only for the listed map line numbers; any other number returns false.
		bool bCheck = false;

		switch( nStage )
		{
			case 10: bCheck = true; break;
			case 12: bCheck = true; break;
			case 46: bCheck = true; break;
			case 53: bCheck = true; break;
			case 100: bCheck = true; break;
			case 120: bCheck = true; break;
			case 121: bCheck = true; break;
			case 126: bCheck = true; break;
			case 132: bCheck = true; break;
			case 135: bCheck = true; break;
			default: bCheck = false; break;
		}
		return bCheck;
	}

	private void Move_GameUITop()
	{
		// Starts loading the friend list and the star animation, then checks which follow-up
		// popups should open after this one closes.
		Init_MoveBottomBoard();

		StartCoroutine(Show_Ani());

		// A stage number of 0 or below is raised to 1, so the [nStageNumber - 1] reads stay at
		// index 0 or above.
		int nStageNumber = CFileManger.mcd_userInfo.iStage_current;
		if (nStageNumber <= 0)
			nStageNumber = 1;

		// A first clear of the stage tracked by m_HellOfFrameInfo schedules that popup for after
		// this one closes.
		if (Singleton<MyInfo>.Instance.m_HellOfFrameInfo.iClearStageNum == nStageNumber)
		{
			if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageNumber - 1].iStage_ClearCount == 1)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.m_bAfterClosePopupHellOfFrame = true;
			}
		}

		// When online, a first clear of CFileManger.m_nIndunOpenStage sets the open-infinity flag
		// in the same way.
		if (Singleton<MyInfo>.Instance.isOnline)
		{
			if (SingletonNotCreate<CFileManger>.Instance.m_nIndunOpenStage == nStageNumber)
			{
				if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageNumber - 1].iStage_ClearCount == 1)
				{
					SingletonNotCreate<CFileManger>.Instance.m_bAfterClosePopupOpenInfinity = true;
				}
			}
		}

		
		if( SingletonNotCreate<CMainSceneManager>.Instance.m_bSurvey )
		{
			int nMapNumber = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageNumber - 1].iLine_Number;
			if( Check_Servey( nMapNumber ) )
			{
				// The survey opens only if the per-player encrypted value is still 0. The key is
				// keySurveyJemi, then the map number, "_" and the player ID; for map 46 and player
				// "p1" it ends in "46_p1".
				if( CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.keySurveyJemi + nMapNumber + "_" + NMSession.GetInstance().GetPlayerID(), 0) == 0 )
				{
					SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupServey( emServeyType.NEW, nMapNumber );
				}
			}
		}
		
		if (SingletonNotCreate<CGameUITopManager>.Instance != null)
		{
			// Moves the top game UI away with false; Ani_CloseBoard calls the same methods with
			// true.
			SingletonNotCreate<CGameUITopManager>.Instance.Move_UI( false );
			SingletonNotCreate<CGameUITopManager>.Instance.Check_ItemEvent( false );
		}
	}

	IEnumerator Show_Ani()
	{
		yield return StartCoroutine( CorSuccessAnimation() );
	}

	#region item Info
	void Init_MoveBottomBoard()
	{
		StartCoroutine(Start_MoveBottomBoard());
	}

	IEnumerator Start_MoveBottomBoard()
	{
		yield return StartCoroutine(Create_Item());
	}	

	public void UpdateRankingInfo()
	{
		// Can be called from outside after login. It hides the guest board and clears
		// already_Friend, so the list is rebuilt even if it was loaded before.
		if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
		{
			m_ObjGuestBoard.SetActive(false);
		}

		if( SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend != null )
		{
			already_Friend = false;
			LoadDataFriend();
		}
	}

	private void LoadDataFriend()
	{
		// already_Friend makes repeated calls cheap: the list is built once until
		// UpdateRankingInfo clears the flag.
		if( !already_Friend )
		{
 			string			strMyNickName		=	SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strChannel_ID;
			int				nMyRankIndex		=	0;
			List<object>	scores				=	new List<object>();

			if( SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin )
			{
				// A Facebook user with fewer than two entries in the list sees the invite board.
				if( SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Count < 2 )
				{
					ObjInviteBoard.SetActive(true);
					CLocalizeManager.LocalizeLabel(UIText_ASKFriends, "ID_PopupKakaoSocial_NoReward");
				}
			}

			for( int i = 0; i < SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Count; i++ )
			{

				// Matches entries by strChannel_ID; if several match, the last one wins as the
				// player's row.
				if( strMyNickName.Equals( SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend[i].strChannel_ID ) )
				{
					_fMyIndex = i;
					nMyRankIndex = i;
				}
				
				scores.Add( SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend[i] );
			}
			// Rebuilds the scroller with every entry and focuses it on the player's row.
			verticalScrollerFriend.Reload( scores, 146, _fMyIndex );			//스크롤 매니져 연동 시키기, 셀 투명시키는 것도 고려해봐야됨
			already_Friend = true;			
		}
	}

	IEnumerator Create_Item()
	{
		// Checks for a null list first because LoadDataFriend reads its Count without checking.
		if (SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend != null)	//친구 없을 시 예외처리
		{
			LoadDataFriend();
		}

		yield return 0;
	}

	#endregion

	//팝업 창 닫기
	public void AfterGame_AniClosePopup()
	{
		// All three paths call the same Destroy_PopupResult on the scene manager.
		if (m_nCloseIndex == 0)
		{
			Destroy_Popup();
		}
		else if (m_nCloseIndex == 2)
		{
			Destroy_PopupAndRetry();
		}
		else
		{
			Destroy_PopupAndNextStage();
		}
	}

	//다른 스테이지 선택
	private void Destroy_Popup()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupResult();
	}

	//스테이지 다시시작
	private void Destroy_PopupAndRetry()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupResult();
	}

	//꺼주고 다음 스테이지
	private void Destroy_PopupAndNextStage()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupResult();
	}

	//팝업 창 닫기
	private IEnumerator Ani_CloseBoard()
	{
		// Brings the top UI back first, then waits 0.1 seconds before the board leaves.
		if (SingletonNotCreate<CGameUITopManager>.Instance != null)
		{
			SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);
			SingletonNotCreate<CGameUITopManager>.Instance.Check_ItemEvent(true);
		}
		yield return new WaitForSeconds(0.1f);

		// Cancels the pending star effects so that no burst or sound fires during the exit.
		Destroy_Invoke();
		
		//큰 Net을 실제위치로 이동시킨다. 
		TweenPosition tweenMove = null;
		if (_objMainBoard.GetComponent<TweenPosition>() == null)
		{
			tweenMove = _objMainBoard.AddComponent<TweenPosition>();
		}
		else
		{
			tweenMove = _objMainBoard.GetComponent<TweenPosition>();
		}
		tweenMove.ResetToBeginning();
		tweenMove.from = new Vector3(-1500.0f,  0.0f, 0.0f);
		tweenMove.to = new Vector3(0.0f, 0.0f, 0.0f);
		tweenMove.duration = 0.5f;
		tweenMove.ignoreTimeScale = false;
		// The curve runs from 1 to 0, the reverse of the entry, so the board moves from x 0 to x
		// -1500 after a small overshoot to 1.05 at 30%.
		tweenMove.animationCurve = new AnimationCurve(new Keyframe(0.0f, 1.0f, 0.0f, 0.0f),
													  new Keyframe(0.3f, 1.05f, 0.0f, 0.0f),
													  new Keyframe(1.0f, 0.0f, 0.0f, 0.0f));

		// The exit target is read when the tween is set up. An iResult_Index of 2, set only by a
		// restart of a stage not on its first clear, opens the stage-ready popup; any other value
		// loads the map scene.
		if (Singleton<MyInfo>.Instance.iResult_Index == 2)
		{
			EventDelegate mLaegePopup = new EventDelegate();
			mLaegePopup.Set(this.gameObject.GetComponent<CPopupResultClear>(), "Show_StageReadyPopup");
			tweenMove.SetOnFinished(mLaegePopup);
			tweenMove.Play();
		}
		else
		{
			EventDelegate mLaegePopup = new EventDelegate();
			mLaegePopup.Set(this.gameObject.GetComponent<CPopupResultClear>(), "Go_MoveMapScene");
			tweenMove.SetOnFinished(mLaegePopup);
			tweenMove.Play();
		}
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);

		yield return 0;
	}

	private void Go_MoveMapScene()
	{
		StartCoroutine(Show_AniClose());
	}

	private IEnumerator Show_AniClose()
	{
		//지옥의 6의 가야할경우 메인으로
		if ( SingletonNotCreate<CMainSceneManager>.Instance.m_nShowUnlockItemIndex > -1 )
		{
			// When an unlock item is pending, the result index is reset to 0 and the map effect is
			// turned on before loading the map scene; otherwise the map scene loads with those
			// values unchanged.
			Singleton<MyInfo>.Instance.iResult_Index = 0;
			SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = true;
			SingletonNotCreate<CSceneChageManager>.Instance.ChageInitScene(CSceneChageManager.emSceneType.MapScene);
		}
		else
		{
			SingletonNotCreate<CSceneChageManager>.Instance.ChageInitScene(CSceneChageManager.emSceneType.MapScene);
		}

		yield return 0;
	}

	private void Show_StageReadyPopup()
	{
		// Uses iStage_current as the handlers left it; the restart path that reaches here does not
		// change it.
		int nStageNumber = CFileManger.mcd_userInfo.iStage_current;
		SingletonNotCreate<CMainSceneManager>.Instance.ShowPopupStageReady_Cor(nStageNumber, true, false);

	}

	private void Destroy_Invoke()
	{
		// Cancels every Invoke scheduled by Show_Star, whether or not it is still pending.
		CancelInvoke("Show_Effect_1");
		CancelInvoke("Show_Effect_2");
		CancelInvoke("Show_Effect_3");

		CancelInvoke("Show_Effect_1_1");
		CancelInvoke("Show_Effect_2_1");
		CancelInvoke("Show_Effect_3_1");
	}

	private void SpriteChangeOn(int _index)
	{
		// Index 0 lights the player's-rank button; any other value lights the all-ranks button.
		if(_index == 0)
		{
			m_PSCMyButton.SetSprite("b_rank_me_on");
			m_PSCAllButton.SetSprite("b_rank_me_off");
		}
		else
		{
			m_PSCAllButton.SetSprite("b_rank_me_on");
			m_PSCMyButton.SetSprite("b_rank_me_off");
		}
	}

	public void Click_Request()
	{
		// The click sound plays every time, but the social popup opens only for a Facebook login.
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

		if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin )
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupSocial(true);
					
		}
	}


	//버튼 매니져
	#region Click Management
	public void OnNextStartClick()
	{
		// A press does nothing before Init_Touch, and also when no next stage exists; in that
		// second case the latch stays unset.
		if (m_bButtonInit == false)
			return;

		if (m_bPossibleNext )
		{
			if (m_bPushButton == false)
				m_bPushButton = true;
			else
				return;

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

			// After an episode clear, the player returns to the map with index 0 and no map
			// effect.
			if (SingletonNotCreate<CMainSceneManager>.Instance.m_bEpisodeClear)
			{
				//에피소드 알림


				Singleton<MyInfo>.Instance.iResult_Index = 0;
				SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = false;
			}
			else
			{
				// If the stage from before this play (m_nOldStage) differs and is already cleared,
				// that stage is taken as the base for the next one.
				int nListStageCurrent = CFileManger.mcd_userInfo.iStage_current;
				if( Singleton<MyInfo>.Instance.m_nOldStage != nListStageCurrent )
				{
					if( SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CRule.OutOfRangeGetInt(Singleton<MyInfo>.Instance.m_nOldStage - 1, SingletonNotCreate<CFileManger>.Instance.listStageMapInfo)].iStage_ClearCount > 0 )
					{
						nListStageCurrent = Singleton<MyInfo>.Instance.m_nOldStage;
					}
				}

				// Only a cleared base stage sets index 1. A pending unlock item leaves
				// iStage_current as it is; otherwise the previous stage is remembered and the
				// current stage may advance.
				if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CRule.OutOfRangeGetInt(nListStageCurrent - 1, SingletonNotCreate<CFileManger>.Instance.listStageMapInfo)].iStage_ClearCount > 0)
				{
					Singleton<MyInfo>.Instance.iResult_Index = 1;

					if( SingletonNotCreate<CMainSceneManager>.Instance.m_nShowUnlockItemIndex > -1 )
					{
						//지옥의 6은 메인으로 이동
                    }
					else
					{
						SingletonNotCreate<CMainSceneManager>.Instance.m_nPrevStageCurrent = CFileManger.mcd_userInfo.iStage_current;

						{
							// 에피소드가 종료인데 맥스스테이지라면
							if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CRule.OutOfRangeGetInt(CFileManger.mcd_userInfo.iStage_current - 1, SingletonNotCreate<CFileManger>.Instance.listStageMapInfo)].iEpisode_End == 1
								&& CFileManger.mcd_userInfo.iStage_current == CFileManger.mcd_userInfo.iStage_max
								&& Singleton<CTicketTimeManager>.Instance.Get_EpisodeOpen() == false)	// 티켓 오픈 연출 중이 아닐 경우
							{
								// At an episode end on the highest reached stage, with no ticket
								// opening in progress, the stage stays put and the player goes to
								// the map.
								Singleton<MyInfo>.Instance.iResult_Index = 0;
								SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = false;
								CFileManger.SaveUserInfoFile();
							}
							else
							{

								//내 5판과 실제 서버 다음 스테이지가 달라 혼돈 오는 현상 개선
								if( nListStageCurrent != Singleton<MyInfo>.Instance.m_nOldStage )
								{
									// Example: current stage 8 and old stage 5. If stage 5 is
									// cleared, the base is 5 and iStage_current becomes 6. If it
									// is not, the base stays 8 and iStage_current becomes 9.
									CFileManger.mcd_userInfo.iStage_current = CFileManger.mcd_userInfo.iStage_current + 1;
								}
								else
								{
									CFileManger.mcd_userInfo.iStage_current = Singleton<MyInfo>.Instance.m_nOldStage + 1;
								}

								CFileManger.SaveUserInfoFile();								
							}
						}
					}
				}
				else
				{
					Singleton<MyInfo>.Instance.iResult_Index = 0;
				}
			}

			// Every accepted press ends with the exit animation, whose target depends on the
			// iResult_Index set above.
			StartCoroutine(Ani_CloseBoard());
		}
	}

	public void OnReStartClick()
	{
		if (m_bButtonInit == false)
			return;

		if ( m_bPushButton == false )
			m_bPushButton = true;
		else
			return;

		// Clears the scene manager's boast-level flag.
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowBoastLevelPopup)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.m_bShowBoastLevelPopup = false;
		}

		// Indexes the stage list directly with iStage_current - 1, which this file sets from the
		// result in Init_Popup.
		int iStageEnd = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_current - 1].iStage_ClearCount;

		// A clear count of exactly 1, a first clear, follows the next-stage logic below, but also
		// sets m_bReStartNext before advancing.
		if (iStageEnd == 1)
		{
			if ( m_bPossibleNext )
			{
				CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

				if (SingletonNotCreate<CMainSceneManager>.Instance.m_bEpisodeClear)
				{
					//에피소드 알림
					Singleton<MyInfo>.Instance.iResult_Index = 0;
					SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = false;
				}
				else
				{
					int nListStageCurrent = CFileManger.mcd_userInfo.iStage_current;
					if( Singleton<MyInfo>.Instance.m_nOldStage != nListStageCurrent )
					{
						if( SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[Singleton<MyInfo>.Instance.m_nOldStage - 1].iStage_ClearCount > 0 )
						{
							nListStageCurrent = Singleton<MyInfo>.Instance.m_nOldStage;
						}
					}

					if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nListStageCurrent - 1].iStage_ClearCount > 0)
					{
						Singleton<MyInfo>.Instance.iResult_Index = 1;
						if( SingletonNotCreate<CMainSceneManager>.Instance.m_nShowUnlockItemIndex > -1 )
						{
							//지옥의 6은 메인으로 이동
	                    }
						else
						{
							SingletonNotCreate<CMainSceneManager>.Instance.m_nPrevStageCurrent = CFileManger.mcd_userInfo.iStage_current;

							{
								// 에피소드가 종료인데 맥스스테이지라면
								if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_current - 1].iEpisode_End == 1
									&& CFileManger.mcd_userInfo.iStage_current == CFileManger.mcd_userInfo.iStage_max
									&& Singleton<CTicketTimeManager>.Instance.Get_EpisodeOpen() == false)	// 티켓 오픈 연출 중이 아닐 경우
								{
									Singleton<MyInfo>.Instance.iResult_Index = 0;
									SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = false;
									CFileManger.SaveUserInfoFile();
								}
								else
								{
									// 재시작으로 왔기 때문에 4(3, 2, 1) 판, 7(6, 5)판일 경우엔 이어하기로 돌려주기 위함
									SingletonNotCreate<CMainSceneManager>.Instance.m_bReStartNext = true;

									//내 5판과 실제 서버 다음 스테이지가 달라 혼돈 오는 현상 개선
									if( nListStageCurrent != Singleton<MyInfo>.Instance.m_nOldStage )
									{
										CFileManger.mcd_userInfo.iStage_current = CFileManger.mcd_userInfo.iStage_current + 1;
									}
									else
									{
										CFileManger.mcd_userInfo.iStage_current = Singleton<MyInfo>.Instance.m_nOldStage + 1;
									}

									CFileManger.SaveUserInfoFile();
								}
							}
						}
					}
					else
					{
						Singleton<MyInfo>.Instance.iResult_Index = 0;
					}
				}

				StartCoroutine(Ani_CloseBoard());
			}
			else
			{
				// On a first clear of the last stage, the player returns to the map and the
				// previous stage is remembered.
				CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.Button_Close );
				Singleton<MyInfo>.Instance.iResult_Index = 0;
				SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = false;
				SingletonNotCreate<CMainSceneManager>.Instance.m_nPrevStageCurrent = CFileManger.mcd_userInfo.iStage_current;
				StartCoroutine(Ani_CloseBoard());
			}
		}
		else
		{
			// Any clear count other than 1 replays: index 2 makes Ani_CloseBoard open the
			// stage-ready popup for the current stage.
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

			Singleton<MyInfo>.Instance.iResult_Index = 2;
			StartCoroutine(Ani_CloseBoard());
		}
	}

	public void OnCloseClick()
	{
		//초기화 후 나가기
		if (m_bButtonInit == false)
			return;

		if( m_bPushButton == false )
			m_bPushButton = true;
		else
			return;

		// Follows the same branches as OnReStartClick without setting m_bReStartNext, so a first
		// clear still advances the stage.
		int iStageEnd = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_current - 1].iStage_ClearCount;

		if (iStageEnd == 1)
		{
			if (m_bPossibleNext)
			{
				CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

				if (SingletonNotCreate<CMainSceneManager>.Instance.m_bEpisodeClear)
				{
					Singleton<MyInfo>.Instance.iResult_Index = 0;
					SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = false;
				}
				else
				{
					int nListStageCurrent = CFileManger.mcd_userInfo.iStage_current;
					if( Singleton<MyInfo>.Instance.m_nOldStage != nListStageCurrent )
					{
						if( SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[Singleton<MyInfo>.Instance.m_nOldStage - 1].iStage_ClearCount > 0 )
						{
							nListStageCurrent = Singleton<MyInfo>.Instance.m_nOldStage;
						}
					}

					if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nListStageCurrent - 1].iStage_ClearCount > 0)
					{
						Singleton<MyInfo>.Instance.iResult_Index = 1;
						if( SingletonNotCreate<CMainSceneManager>.Instance.m_nShowUnlockItemIndex > -1 )
						{
							//지옥의 6판 메인으로 이동
	                    }
						else
						{
							SingletonNotCreate<CMainSceneManager>.Instance.m_nPrevStageCurrent = CFileManger.mcd_userInfo.iStage_current;

							{
								// 에피소드가 종료인데 맥스스테이지라면
								if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_current - 1].iEpisode_End == 1
									&& CFileManger.mcd_userInfo.iStage_current == CFileManger.mcd_userInfo.iStage_max
									&& Singleton<CTicketTimeManager>.Instance.Get_EpisodeOpen() == false)	// 티켓 오픈 연출 중이 아닐 경우
								{
									Singleton<MyInfo>.Instance.iResult_Index = 0;
									SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = false;
									CFileManger.SaveUserInfoFile();
								}
								else
								{

									//내 5판과 실제 서버 다음 스테이지가 달라 혼돈 오는 현상 개선
									if( nListStageCurrent != Singleton<MyInfo>.Instance.m_nOldStage )
									{
										CFileManger.mcd_userInfo.iStage_current = CFileManger.mcd_userInfo.iStage_current + 1;
									}
									else
									{
										CFileManger.mcd_userInfo.iStage_current = Singleton<MyInfo>.Instance.m_nOldStage + 1;
									}
									
									CFileManger.SaveUserInfoFile();
								}
							}
						}
					}
					else
					{
						Singleton<MyInfo>.Instance.iResult_Index = 0;
					}
				}

				StartCoroutine(Ani_CloseBoard());
			}
			else
			{
				CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);

				Singleton<MyInfo>.Instance.iResult_Index = 0;
				SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = false;
				SingletonNotCreate<CMainSceneManager>.Instance.m_nPrevStageCurrent = CFileManger.mcd_userInfo.iStage_current;

				StartCoroutine(Ani_CloseBoard());
			}
		}
		else
		{
			// Any clear count other than 1 returns to the map with index 0, no map effect and the
			// current stage remembered.
			CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.Button_Close );

			Singleton<MyInfo>.Instance.iResult_Index = 0;
			SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = false;
			SingletonNotCreate<CMainSceneManager>.Instance.m_nPrevStageCurrent = CFileManger.mcd_userInfo.iStage_current;

			StartCoroutine(Ani_CloseBoard());
		}
	}
	
	public void OnAllRankClick()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		
		// Always scrolls to the top, but changes the tab sprites only when the all-ranks tab was
		// not already selected.
		JumpToIndexFriendInFirst();

		if (_nRankIndex == 0)
		{
			_nRankIndex = 1;
			SpriteChangeOn( _nRankIndex );
		}
	}

	public void OnMyRankClick()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

		// Scrolls to the player's row, and changes the sprites only when switching away from the
		// all-ranks tab.
		JumpToIndexFriendInMe();

		if (_nRankIndex == 1)
		{
			_nRankIndex = 0;
			SpriteChangeOn( _nRankIndex );
		}
	}

	public void JumpToIndexFriendInMe()
	{
		// Uses the row that LoadDataFriend found, or 0 if the player had no entry.
		float jumpToIndex = _fMyIndex;
		verticalScrollerFriend.JumpToIndex (jumpToIndex);
	}

	public void JumpToIndexFriendInFirst()
	{
		float jumpToIndex = 0.0f;
		verticalScrollerFriend.JumpToIndex (jumpToIndex);
	}
	#endregion
}
