/*
 * Runs the dialogue overlay. Start_Talk sets the talk type in MyInfo, chooses the boss and the
 * starting row, and calls Show_Text, which picks that row from the localized TALKDATA rows of the
 * current talk type by m_TalkIndex. Each line slides its speaker's board in with NGUI tweens whose
 * finished callbacks are chained by method name: the old board slides out, the new one slides in,
 * and only then does CTextMaker start typing. Taps (Next_Talk), the Update timer, NextTutorial and
 * ActionTutorial advance the index. A row with ObjectType -1 or the skip button ends the talk
 * through Close_Talk, which resets the boards, records one-time talks in PlayerPrefs and restores
 * the screen. In the costume tutorial, registered tutorial items are shown through a hole overlay
 * that follows them every frame.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using Spine;

/// <summary>
/// Singleton component holding all dialogue state, so every flag below describes the one talk that
/// is currently running.
/// </summary>
[System.Serializable]
public class CTalkManager : Singleton<CTalkManager> 
{
	[SerializeField]
	public	Camera			m_thisCamera;
	/// <summary>
	/// Boards rest off screen, mine at x -2000 and the boss and passerby boards at x 2000, and
	/// slide to x 300 or -300 to show. Awake and Close_Talk put them back at rest.
	/// </summary>
	[SerializeField]
	public	GameObject		m_ObjMYTalkBoard, m_ObjBossTalkBOard, m_ObjPasserbyBoard, m_ObjBlackGround, m_ObjHoleGround;
	/// <summary>
	/// Finger hints go on with the skip button in normal talks. They are off in the boss-laugh path
	/// and while a costume-tutorial hole is up.
	/// </summary>
	[SerializeField]
	public	GameObject		m_ObjBossFinger, m_ObjMyFinger,	m_ObjBossClick, m_ObjMyClick;
	/// <summary>
	/// Extra dark layer, turned on when a boss chat resumes partway through and off when the first
	/// talk ends.
	/// </summary>
	[SerializeField]
	public	GameObject		m_ObjTalkBlack;
	[SerializeField]
	public	UISprite		m_ObjTalkBossFace, m_ObjTalkMyFace;
	
	/// <summary>
	/// Face sprites swapped per row by Show_Text. During the first-ever talk Cor_Start_Talk leaves
	/// them alone, and StartMyTalk switches them on at row index 2.
	/// </summary>
	[SerializeField]
	public	PackerSpriteChanger			m_PSCTalkBossFace, m_PSCTalkMyFace;

	/// <summary>
	/// Hidden at the start of every talk.
	/// </summary>
	[SerializeField]
	public GameObject		_objOffsetFace;
	
	/// <summary>
	/// Destroyed by Close_Talk and by the already-played early exit; nothing in this class creates
	/// it.
	/// </summary>
	private GameObject	_objPrefabFace;

	/// <summary>
	/// When set, Close_Talk and the early exit reset it and clear track 0 before dropping the
	/// reference.
	/// </summary>
	SkeletonAnimation		_skeletonAnimation;

	[SerializeField]
	public	GameObject		m_ObjTouchFinger;
	
	[SerializeField]
	public	GameObject		m_ObjButtonSkip;
	[SerializeField]
	public	UILabel			m_LabelMyTalk;
	[SerializeField]
	public	UILabel			m_LabelBossTalk;
	[SerializeField]
	public	UILabel			m_LabelPasserbyTalk;

    /// <summary>
    /// Each text object carries a CTextMaker that types the line out; Next_Talk asks it whether
    /// typing has finished.
    /// </summary>
    [SerializeField]
	public	UGUI_CustomText			m_UITextMyTalk;
	[SerializeField]
	public	UGUI_CustomText			m_UITextBossTalk;
	[SerializeField]
	public	UGUI_CustomText			m_UITextPasserbyTalk;
	
	/// <summary>
	/// Position within the rows of the current talk type, used directly as the list index in
	/// Show_Text.
	/// </summary>
	private	int			m_TalkIndex			= 0;	
	/// <summary>
	/// Updated only from my board's CTextMaker when a manual tap is handled.
	/// </summary>
	public	bool		m_isCompleteText	= false;
	
	private	List<CTutorialItem> 		m_ListTutorialItems 		= new List<CTutorialItem>(); //! 튜토리얼 타겟인 UI Object 리스트.
	
	/// <summary>
	/// Cleared on each advance and set again by Init_Touch 0.5 s later, so a quick double tap
	/// cannot skip two lines.
	/// </summary>
	private	bool		m_TouchOk			= true;
	/// <summary>
	/// These flags track which board is on screen or sliding in. Show_TalkBoard reads them to
	/// decide which board to slide out first, and Next_Talk reads them to choose which text to
	/// check.
	/// </summary>
	private	bool		m_bMyTalkIn			= false;
	private	bool		m_bBossTalkIn		= false;
	private	bool		m_bPasserbyTalkIn	= false;
	/// <summary>
	/// False while a board slides. The Start*Talk callbacks set it once the slide-in ends, and taps
	/// and skip are ignored until then.
	/// </summary>
	private bool		m_bFinishMove		= false;
	/// <summary>
	/// Seconds counted by Update while m_bCountTime is set; at 5.5 the line advances on its own.
	/// </summary>
	private	float		m_fWaitTime			= 0.0f;
	private	bool		m_bCountTime		= false;
	/// <summary>
	/// True when no talk is running. Cor_Start_Talk clears it; Close_Talk, skip and end rows set
	/// it.
	/// </summary>
	public	bool		m_bTalkEnd			= true;

	public	bool		m_bTalking			= false;
	
	/// <summary>
	/// Tutorial item the hole overlay follows. Show_Text sets it for event rows and Close_Talk
	/// clears it.
	/// </summary>
	public	CTutorialItem	ctutorialItem;

	/// <summary>
	/// True only for the talk that found the OnlyFirstTalk preference at 0. It forces the start row
	/// to 0, delays the faces and re-enables the map camera on close.
	/// </summary>
	private	bool			_bOnlyFirstTalk		=	false;

	/// <summary>
	/// Prefix of the per-talk played key. Concatenating the enum uses its ToString, so the key is
	/// this prefix followed by the talk type's member name, or its number if the value has no name.
	/// </summary>
	string strBaseKey = "keyTalk";
	
	/// <summary>
	/// Text waiting for its board. Show_TalkBoard stores it, and the board's slide-in callback
	/// hands it to CTextMaker.
	/// </summary>
	private	string		m_sMyTalk			= string.Empty;
	private	string		m_sBossTalk			= string.Empty;
	private	string		m_sPasserbyTalk		= string.Empty;
	
	public	CTalkManager()
	{
		
	}
	#region TutorialItem
	/// <summary>
	/// 튜토리얼 아이템을 추가한다.
	/// </summary>
	/// <param name="go"></param>
	/// <param name="index"></param>
	public void AddTutorialItem( int index, GameObject go )
	{
		// Items are keyed by index. Removing first keeps at most one item per index, so a new
		// registration replaces the old one.
		RemoveTutorialItem(index); // 중복되는 아이템 삭제
		CTutorialItem item = new CTutorialItem(index, go);
		m_ListTutorialItems.Add(item);
	}
	/// <summary>
	/// 튜토리얼 아이템을 삭제한다.
	/// </summary>
	/// <param name="index"></param>
	public void RemoveTutorialItem( int index )
	{
		if ( m_ListTutorialItems.Exists( data => data._index == index ) )
		{
			m_ListTutorialItems.RemoveAll( data => data._index == index );
		}		
	}
	/// <summary>
	/// Close_Talk and the end of the costume tutorial also empty this list.
	/// </summary>
	public void ClearTutorialItem()
	{
		m_ListTutorialItems.Clear();
	}
	/// <summary>
	/// 튜토리얼 아이템을 찾는다.
	/// </summary>
	/// <param name="index"></param>
	public CTutorialItem FindTutorialItem( int index )
	{
		// Returns null when no item has that index.
		return m_ListTutorialItems.Find( data => data._index == index );
	}
	/// <summary>
	/// 튜토리얼 아이템을 실행한다.
	/// </summary>
	/// <param name="index"></param>
	public void ActionTutorial( int index )
	{
		CTutorialItem tutorialItem = FindTutorialItem(index);
		// An index with no registered item is ignored, so the talk does not advance.
		if ( tutorialItem == null ) return;
		// The item is removed before advancing, so a second call with the same index stops at the
		// null check.
		RemoveTutorialItem(index);
		
		NextTutorial();
	}
	#endregion
	
	#region UnityMessage
	void Awake()
	{
		// Overlays start hidden and boards start at rest, so nothing shows before Start_Talk.
		m_ObjBlackGround.SetActive(false);
		m_ObjHoleGround.SetActive(false);
		m_ObjButtonSkip.SetActive(false);
		m_ObjMYTalkBoard.transform.localPosition = new Vector3(-2000.0f, 0.0f,0.0f);
		m_ObjBossTalkBOard.transform.localPosition = new Vector3(2000.0f, 0.0f,0.0f);
		m_ObjPasserbyBoard.transform.localPosition = new Vector3(2000.0f, 0.0f,0.0f);
	}
	// Use this for initialization
	void	Start()
	{

    }
	
	void	Show_Finger( bool isShow )
	{
		m_ObjBossFinger.SetActive( isShow );
		m_ObjMyFinger.SetActive( isShow );
	}
	
	protected override void OnDestroy()
	{
		
	}

	public	void	Click_SkipButton()
	{	
		// Button handler; the work runs in the coroutine so it can wait on the boss disappearance.
		SingletonNotCreate<CMainSceneManager>.Instance.Set_TouchUGUI();
		
		StartCoroutine(CorClick_SkipButton());
	}

	public IEnumerator	CorClick_SkipButton()
	{
		// Skip works only while a talk runs and after its board has finished sliding in.
		if(!m_bTalkEnd && m_bFinishMove)
		{
			//Stage 191의 경우 바로 랭킹보드 창으로 넘어간다
			if(SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iStage == 191)
			{
				CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

				// The black background is shown and orientation is changed before closing.
				// Close_Talk hides the background again for every talk type except the first talk,
				// which keeps it at alpha 0.01.
				Set_BlackGround(true);

				SingletonNotCreate<CAccelerometerManager>.Instance.Change_Orientation( false );

				m_bTalkEnd = true;

				Close_Talk();
			}
			else
			{ 
				CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
				Set_BlackGround(true);
				
				SingletonNotCreate<CAccelerometerManager>.Instance.Change_Orientation( false );
				
				m_bTalkEnd = true;
				
				Close_Talk();
				
				if(Singleton<MyInfo>.Instance.m_TalkType == emTalkType.emTalkType_FirstTalk)
				{
					if(SingletonNotCreate<CMainSceneManager>.Instance.m_bBossLaugh)
					{					
						// Waits for the final boss disappearance coroutine to finish before the
						// flag is cleared and the boss moves.
						yield return StartCoroutine(SingletonNotCreate<CMapManager>.Instance.DisappearFinalBoss());
						
						SingletonNotCreate<CMainSceneManager>.Instance.m_bBossLaugh	=	false;
					}
					
					m_ObjTalkBlack.SetActive(false);
					
					SingletonNotCreate<CMapManager>.Instance.Move_Boss();
				}			
			}
		}
		yield return null;
	}
	
	public	void	Set_BlackGround( bool isShow )
	{
		m_ObjBlackGround.SetActive( isShow );
		if(isShow)
		{
			// Colour is reset to half-alpha white each time, because Close_Talk can leave the
			// first-talk background at alpha 0.01.
			m_ObjBlackGround.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
		}
	}
	public	void	Set_HoleGround( bool isShow )
	{
		m_ObjHoleGround.SetActive( isShow );
		if(isShow)
		{
			m_ObjHoleGround.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.5f);		
		}
	}

	//인자가 true면 어둡게 , false면 밝게
	public void SetEnableBlack(bool isShow)
	{
		// Toggles only the Image component and leaves the object active, unlike Set_BlackGround.
		if(isShow)
		{
			m_ObjBlackGround.GetComponent<Image>().enabled = true;
		}
		else
		{
			m_ObjBlackGround.GetComponent<Image>().enabled = false;
		}
	}
	public void SetEnableHole(bool isShow)
	{
		if(isShow)
		{
			m_ObjHoleGround.GetComponent<Image>().enabled = true;
		}
		else
		{
			m_ObjHoleGround.GetComponent<Image>().enabled = false;
		}
	}
	
	public void SetTouchFinger(bool isShow)
	{
		if(isShow)
		{
			m_ObjTouchFinger.SetActive(true);
		}
		else
		{
			m_ObjTouchFinger.SetActive(false);
		}
	}
	
	//! 보드가 등장하면 대사 출력함.
	private void StartMyTalk()
	{
			// Runs as the slide-in tween's finished callback, so taps are allowed and typing
			// starts only once the board is in place.
			m_bFinishMove		= true;

			m_UITextMyTalk.mText = string.Empty;
			m_UITextMyTalk.gameObject.GetComponent<CTextMaker>().Start_Text(m_sMyTalk);
			m_UITextBossTalk.mText = string.Empty;

		// During the first-ever talk, both faces appear when my board finishes sliding in on row
		// index 2.
		if(_bOnlyFirstTalk)
		{
			if(m_TalkIndex == 2)
			{
				m_PSCTalkMyFace.gameObject.SetActive(true);
				m_PSCTalkBossFace.gameObject.SetActive(true);
			}
		}
	}
	
	private void StartBossTalk()
	{
			m_bFinishMove		= true;
		
			m_UITextMyTalk.mText = string.Empty;
			m_UITextBossTalk.mText = string.Empty;
			m_UITextBossTalk.gameObject.GetComponent<CTextMaker>().Start_Text(m_sBossTalk);
	}
	
	
	private void StartPasserbyTalk()
	{
			m_bFinishMove		= true;
		
			m_UITextMyTalk.mText = string.Empty;
			m_UITextPasserbyTalk.mText = string.Empty;
			m_UITextPasserbyTalk.gameObject.GetComponent<CTextMaker>().Start_Text(m_sPasserbyTalk);
	}
	
	/// <summary>
	/// 내 대화창 이동
	/// </summary>
	private void Move_MyTalkBoard()
	{		
		// Used as the finished callback of a slide-out in Show_TalkBoard, so this board moves only
		// after the previous one has left.
		m_bMyTalkIn = true;

		TweenPosition tweenPosition1 = TweenPosition.Begin(m_ObjMYTalkBoard, 0.3f, new Vector3(300.0f,0.0f,0.0f));
		tweenPosition1.method = UITweener.Method.Linear;
		
		EventDelegate onFinished = new EventDelegate();
		// NGUI finds the callback by its method name string, so renaming StartMyTalk breaks the
		// chain.
		onFinished.Set(this.gameObject.GetComponent<CTalkManager>(), "StartMyTalk");
		// Begin reuses or adds the TweenPosition on the board; this fetches it to attach the
		// callback, replacing any callback left from an earlier tween.
		m_ObjMYTalkBoard.GetComponent<TweenPosition>().SetOnFinished(onFinished);
	}
	/// <summary>
	/// 보스 대사 이동
	/// </summary>
	private void Move_BossTalkBoard()
	{
		m_bBossTalkIn = true;

		TweenPosition tweenPosition1 = TweenPosition.Begin(m_ObjBossTalkBOard, 0.3f, new Vector3(-300.0f,0.0f,0.0f));
		tweenPosition1.method = UITweener.Method.Linear;
		
		EventDelegate onFinished = new EventDelegate();
		onFinished.Set(this.gameObject.GetComponent<CTalkManager>(), "StartBossTalk");
		m_ObjBossTalkBOard.GetComponent<TweenPosition>().SetOnFinished(onFinished);
	}
		
	/// <summary>
	/// 행인 대화창 이동
	/// </summary>
	private void Move_PasserbyTalkBoard()
	{
		m_bPasserbyTalkIn = true;
	
		TweenPosition tweenPosition1 = TweenPosition.Begin(m_ObjPasserbyBoard, 0.3f, new Vector3(-300.0f,0.0f,0.0f));
		tweenPosition1.method = UITweener.Method.Linear;
		
		EventDelegate onFinished = new EventDelegate();
		onFinished.Set(this.gameObject.GetComponent<CTalkManager>(), "StartPasserbyTalk");
		m_ObjPasserbyBoard.GetComponent<TweenPosition>().SetOnFinished(onFinished);
	}
	
	private void Show_TalkBoard(emTalkObjectType type, string strMSG)
	{
		// Taps and skip stay blocked until the new board's slide-in callback runs.
		m_bFinishMove	=	false;
		
		//!내 대화창
		if(type == emTalkObjectType.Me)
		{
			m_sMyTalk = strMSG;
			
			// The passerby board slides out to x 2000, and its finished callback then slides my
			// board in.
			if(m_bPasserbyTalkIn)
			{			
				TweenPosition tweenPosition1 = TweenPosition.Begin(m_ObjPasserbyBoard, 0.3f, new Vector3(2000.0f,0.0f,0.0f));
				tweenPosition1.method = UITweener.Method.Linear;
				
				EventDelegate onFinished = new EventDelegate();
				onFinished.Set(this.GetComponent<CTalkManager>(), "Move_MyTalkBoard");
				m_ObjPasserbyBoard.GetComponent<TweenPosition>().SetOnFinished(onFinished);

				m_bPasserbyTalkIn = false;
				
				m_bCountTime = false;
				m_fWaitTime = 0.0f;
			}
			
			
			// Same handover when the boss board is the one showing.
			if(m_bBossTalkIn)
			{			
				TweenPosition tweenPosition1 = TweenPosition.Begin(m_ObjBossTalkBOard, 0.3f, new Vector3(2000.0f,0.0f,0.0f));
				tweenPosition1.method = UITweener.Method.Linear;
				
				EventDelegate onFinished = new EventDelegate();
				onFinished.Set(this.GetComponent<CTalkManager>(), "Move_MyTalkBoard");
				m_ObjBossTalkBOard.GetComponent<TweenPosition>().SetOnFinished(onFinished);

				m_bBossTalkIn = false;
				m_bCountTime = false;
				m_fWaitTime = 0.0f;
			}
			else
			{
				m_bMyTalkIn = true;
				
				TweenPosition tweenPosition1 = TweenPosition.Begin(m_ObjMYTalkBoard, 0.3f, new Vector3(300.0f,0.0f,0.0f));
				tweenPosition1.method = UITweener.Method.Linear;
				
				EventDelegate onFinished = new EventDelegate();
				onFinished.Set(this.gameObject.GetComponent<CTalkManager>(), "StartMyTalk");
				m_ObjMYTalkBoard.GetComponent<TweenPosition>().SetOnFinished(onFinished);
			}
		}
		//!보스 대화창
		else if(type == emTalkObjectType.Boss)
		{
			m_sBossTalk = strMSG;
			
			// Before a boss line only my board is checked and slid out (to x -2000). Otherwise the
			// boss board slides straight in.
			if(m_bMyTalkIn)
			{	
				TweenPosition tweenPosition1 = TweenPosition.Begin(m_ObjMYTalkBoard, 0.3f, new Vector3(-2000.0f,0.0f,0.0f));
				tweenPosition1.method = UITweener.Method.Linear;
				
				EventDelegate onFinished = new EventDelegate();
				onFinished.Set(this.GetComponent<CTalkManager>(), "Move_BossTalkBoard");
				m_ObjMYTalkBoard.GetComponent<TweenPosition>().SetOnFinished(onFinished);
				
				m_bMyTalkIn = false;
				m_bCountTime = false;
				m_fWaitTime = 0.0f;
			}
			else
			{
				m_bBossTalkIn = true;
				
				TweenPosition tweenPosition1 = TweenPosition.Begin(m_ObjBossTalkBOard, 0.3f, new Vector3(-300.0f,0.0f,0.0f));
				tweenPosition1.method = UITweener.Method.Linear;
				
				EventDelegate onFinished = new EventDelegate();
				onFinished.Set(this.gameObject.GetComponent<CTalkManager>(), "StartBossTalk");
				m_ObjBossTalkBOard.GetComponent<TweenPosition>().SetOnFinished(onFinished);
			}
		}
		//!행인 대화창
		else if( type == emTalkObjectType.Passerby)
		{
			m_sPasserbyTalk = strMSG;
			// Passerby lines follow the same pattern as boss lines, handing over from my board
			// only.
			if(m_bMyTalkIn)
			{		
				TweenPosition tweenPosition1 = TweenPosition.Begin(m_ObjMYTalkBoard, 0.3f, new Vector3(-2000.0f,0.0f,0.0f));
				tweenPosition1.method = UITweener.Method.Linear;
				
				EventDelegate onFinished = new EventDelegate();
				onFinished.Set(this.GetComponent<CTalkManager>(), "Move_PasserbyTalkBoard");
				m_ObjMYTalkBoard.GetComponent<TweenPosition>().SetOnFinished(onFinished);
				
				m_bMyTalkIn = false;
				m_bCountTime = false;
				m_fWaitTime = 0.0f;
			}
			else
			{
				m_bPasserbyTalkIn = true;
				
				TweenPosition tweenPosition1 = TweenPosition.Begin(m_ObjPasserbyBoard, 0.3f, new Vector3(-300.0f,0.0f,0.0f));
				tweenPosition1.method = UITweener.Method.Linear;
				
				EventDelegate onFinished = new EventDelegate();
				onFinished.Set(this.gameObject.GetComponent<CTalkManager>(), "StartPasserbyTalk");
				m_ObjPasserbyBoard.GetComponent<TweenPosition>().SetOnFinished(onFinished);
			}
		}
	}
	
	
	void Update()
	{
		// Auto-advance: after 5.5 s with counting on, Next_Talk(true) advances without checking
		// whether the text has finished typing.
		if(this.m_bCountTime)
		{		
			m_fWaitTime += Time.deltaTime;

			if(this.m_fWaitTime >= 5.5f)
			{
				m_bCountTime	= false;
				m_fWaitTime		= 0.0f;
				
				Next_Talk(true);
			}
		}

		// The hole overlay follows the target object every frame, so a target that moves stays
		// uncovered.
		if( m_ObjHoleGround != null && ctutorialItem != null && ctutorialItem._gameObject != null )
		{
			m_ObjHoleGround.transform.position = ctutorialItem._gameObject.transform.position;
		}

		if(m_ObjHoleGround != null && m_ObjHoleGround.activeSelf)
		{
			// Scale 0.6 in landscape, 0.8 in portrait.
			if(Screen.width > Screen.height)
			{
				m_ObjHoleGround.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			}
			else
			{
				m_ObjHoleGround.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			}
		}
	}
	
	#endregion
	
	/// <summary>
	/// Advance used by ActionTutorial. Unlike Next_Talk it skips the talk-running, board-in-place
	/// and cooldown checks.
	/// </summary>
	public void NextTutorial()
	{
		m_TouchOk = false;
		
		m_TalkIndex++;		
		Show_Text();
		
		Invoke("Init_Touch",0.5f);
	}
	
	/// <summary>
	/// Acts only while a talk runs, the board is in place and the touch cooldown has ended.
	/// </summary>
	public void Next_Talk(bool mTimeNext)
	{
		if(!m_bTalkEnd)
		{
			if(m_bFinishMove)
			{
				if(m_TouchOk)
				{	
					//!Next_Talk를 실행하는 조건중 얼마간 반응이 없어서 자동으로 넘기기 위하여 호출했다면. 그 밖에는 수동으로 그값은 false임.
					if(mTimeNext)
					{
						m_TouchOk = false;
						
						m_TalkIndex++;
						Show_Text();
						
						Invoke("Init_Touch",0.5f);	
					}
					//!대화창이 등장한 이후부터 터치가 가능하나 글씨가 모두 출력되지 않았을경우 한번더 터치하면 모두 출력된다.
					else
					{
						if(m_bMyTalkIn)
						{	
							CTextMaker textMaker = m_UITextMyTalk.gameObject.GetComponent<CTextMaker>();
							if (textMaker == null) 
								return;
							// Only my board's tap updates m_isCompleteText.
							m_isCompleteText = textMaker.IsCompleteText();
							// A tap on finished text advances; a tap on half-typed text only
							// reveals the rest.
							if(textMaker.IsCompleteText())
							{
								m_TouchOk = false;
								
								m_TalkIndex++;
								Show_Text();
								
								Invoke("Init_Touch",0.5f);	
							}
							else
							{
								// Setting 4.5 leaves 1 s on the 5.5 s timer, so a revealed line
								// auto-advances a second later if counting is on.
								m_fWaitTime = 4.5f;
								textMaker.Show_AllText();
							}
						}
						
						// Each board flag is checked in turn. A missing CTextMaker returns without
						// advancing.
						if(m_bBossTalkIn)
						{	
							CTextMaker textMaker = m_UITextBossTalk.gameObject.GetComponent<CTextMaker>();
							if (textMaker == null) 
								return;							
							if(textMaker.IsCompleteText())
							{
								m_TouchOk = false;
								
								m_TalkIndex++;
								Show_Text();
								
								Invoke("Init_Touch",0.5f);	
							}
							else
							{
								m_fWaitTime = 4.5f;
								textMaker.Show_AllText();
							}
						
						}
						
						if(m_bPasserbyTalkIn)
						{	
							CTextMaker textMaker = m_UITextPasserbyTalk.gameObject.GetComponent<CTextMaker>();
							if (textMaker == null) 
								return;
							if(textMaker.IsCompleteText())
							{
								m_TouchOk = false;
								
								m_TalkIndex++;
								Show_Text();
								
								Invoke("Init_Touch",0.5f);	
							}
							else
							{
								m_fWaitTime = 4.5f;
								textMaker.Show_AllText();
							}
						
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Invoked by name 0.5 s after each advance.
	/// </summary>
	private void Init_Touch()
	{
		m_TouchOk	=	true;
	}
	
	public void Start_Talk( int type )
	{
		// Every later step reads the talk type from MyInfo, so it is stored before the talk
		// starts.
		Singleton<MyInfo>.Instance.m_TalkType = (emTalkType)type;
		Start_Talk();
	}
	

	public void Start_Talk()
	{
		StartCoroutine(Cor_Start_Talk());
	}
	private System.Collections.IEnumerator Cor_Start_Talk()
	{
		m_UITextMyTalk.mText = string.Empty;
		m_UITextBossTalk.mText = string.Empty;
		m_UITextPasserbyTalk.mText = string.Empty;
		// Resets all three texts to font index 0 before the localized fonts below may replace
		// them.
		SingletonNotCreate<CMainSceneManager>.Instance.AIFontSelectOfIndex(m_UITextMyTalk, 0);
		SingletonNotCreate<CMainSceneManager>.Instance.AIFontSelectOfIndex(m_UITextBossTalk, 0);
		SingletonNotCreate<CMainSceneManager>.Instance.AIFontSelectOfIndex(m_UITextPasserbyTalk, 0);

		// A value of 0 means no talk has run yet. The preference is set to 1 and saved at once.
		if (PlayerPrefs.GetInt("OnlyFirstTalk") == 0)
		{
			_bOnlyFirstTalk		=	true;

			PlayerPrefs.SetInt("OnlyFirstTalk", 1);

			PlayerPrefs.Save();
		}
		else
		{
			_bOnlyFirstTalk		=	false;
		}
		
		m_bTalkEnd = false;
		m_ObjMYTalkBoard.SetActive(true);
		m_ObjBossTalkBOard.SetActive(true);

		// Localized fonts are applied only when both are loaded.
		if(Singleton<CLocalizeManager>.Instance.TextMeshFont != null && Singleton<CLocalizeManager>.Instance.TextMeshFontB != null) 
		{
			m_UITextMyTalk.SetFont(Singleton<CLocalizeManager>.Instance.TextMeshFont, Singleton<CLocalizeManager>.Instance.TextMeshFontB );
			m_UITextBossTalk.SetFont(Singleton<CLocalizeManager>.Instance.TextMeshFont, Singleton<CLocalizeManager>.Instance.TextMeshFontB );
			m_UITextPasserbyTalk.SetFont(Singleton<CLocalizeManager>.Instance.TextMeshFont, Singleton<CLocalizeManager>.Instance.TextMeshFontB );
		}

		_objOffsetFace.SetActive(false);

		if(!_bOnlyFirstTalk)
		{
			m_PSCTalkBossFace.gameObject.SetActive(true);
			m_PSCTalkMyFace.gameObject.SetActive(true);
		}
		
		// Types below 30 and types from 30000 to 40002 pick a boss in groups of three, e.g. type 5
		// gives BossTwo and type 24 gives BossEight. Types 30000 and 40000 to 40002 give BossZero.
		// Types in range with no case keep the previous boss type.
		if( (int)Singleton<MyInfo>.Instance.m_TalkType < 30 || ((int)Singleton<MyInfo>.Instance.m_TalkType >= 30000 && (int)Singleton<MyInfo>.Instance.m_TalkType < 40003) )
		{
			//!보스의 종류를 셋팅한다.
			switch((int)Singleton<MyInfo>.Instance.m_TalkType)
			{
				case 1:
				case 2:
				case 3:
					Singleton<MyInfo>.Instance.m_TalkBossType = emTalkBossType.BossOne;
					break;
				case 4:
				case 5:
				case 6:
					Singleton<MyInfo>.Instance.m_TalkBossType = emTalkBossType.BossTwo;
					break;
				case 7:
				case 8:
				case 9:
					Singleton<MyInfo>.Instance.m_TalkBossType = emTalkBossType.BossThree;
					break;
				case 10:
				case 11:
				case 12:
					Singleton<MyInfo>.Instance.m_TalkBossType = emTalkBossType.BossFour;
					break;
				case 13:
				case 14:
				case 15:
					Singleton<MyInfo>.Instance.m_TalkBossType = emTalkBossType.BossFive;
					break;
				case 16:
				case 17:
				case 18:
					Singleton<MyInfo>.Instance.m_TalkBossType = emTalkBossType.BossSix;
					break;
				case 19:
				case 20:
				case 21:
					Singleton<MyInfo>.Instance.m_TalkBossType = emTalkBossType.BossSeven;
					break;
				case 22:
				case 23:
				case 24:
					Singleton<MyInfo>.Instance.m_TalkBossType = emTalkBossType.BossEight;
					break;
				case 40000:
				case 40001:
				case 40002:
				case 30000:
					Singleton<MyInfo>.Instance.m_TalkBossType = emTalkBossType.BossZero;
					break;
			}
		}		
		//이미 튜토리얼 대화는 한 번 플레이 했을 시 재생하지 않는다
		else if(Singleton<MyInfo>.Instance.m_TalkType != emTalkType.emTalkType_CostumeTutorialTalk)
		{
			if (PlayerPrefs.GetInt(strBaseKey + Singleton<MyInfo>.Instance.m_TalkType, 0) == 1)
			{
				if(_skeletonAnimation != null)
				{
					_skeletonAnimation.Reset();
					_skeletonAnimation.state.ClearTrack(0);
					_skeletonAnimation	=	null;
				}
				
				if(_objPrefabFace != null)
					Destroy(_objPrefabFace);
				
				Close_Talk();

				yield break;
			}
		}
		
		//!SingletonNotCreate<CMainSceneManager>.Instance.m_bBossLaugh -> 초기 이벤트 대화 일때는 false인 조건
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bBossLaugh)
		{
			m_ObjButtonSkip.SetActive(true);
			Show_Finger(true);
			
			m_bTalkEnd = false;
			
			//보스 첫 대화는 보스스테이지 입장 전의 대사가 모두 들어가있음 
			//보스 대화 중 정상적으로 진행되다가 끝내는 조건에 해당할 경우(체크 보스 대화체크)
			if(SingletonNotCreate<CMainSceneManager>.Instance.m_bCheckBossChat)
			{
				// A resumed boss chat starts 6 rows after m_TalkCheckNum, e.g. 3 gives row 9.
				m_TalkIndex = SingletonNotCreate<CMapManager>.Instance.m_TalkCheckNum + 6;
				
				m_ObjTalkBlack.SetActive( true );
				
				SingletonNotCreate<CMainSceneManager>.Instance.m_bCheckBossChat = false;
			}
			//첫 시작 대화
			else
			{
				m_TalkIndex = 0;
			}

			// The first-ever talk always starts at row 0, overriding the resume index.
			if( _bOnlyFirstTalk )
			{
				m_TalkIndex	=	0;
			}
			
			m_bTalking	=	true;
			Show_Text();
		}
		else if(SingletonNotCreate<CMainSceneManager>.Instance.m_bBossLaugh)
		{
			m_ObjButtonSkip.SetActive(false);
			Show_Finger(false);
		
			m_bTalkEnd = false;

			if( SingletonNotCreate<CMainSceneManager>.Instance.m_bBossLaugh )
			{
				// Laugh rows start at 74, e.g. _nFinishBossIndex 1 gives row 74 and 3 gives row
				// 76.
				m_TalkIndex = 74+(SingletonNotCreate<CMapManager>.Instance._nFinishBossIndex-1);
			}

			m_bTalking	=	true;
			Show_Text();
		}
		
			yield break;
	}
	
	public void Close_Talk()
	{	
		//!보스 튜토리얼이 아니라면 get을 true로 설정함으로서 다음 보스 튜토리얼 화면에는 보이지않도록 한다.
		if( ((int)Singleton<MyInfo>.Instance.m_TalkType > 30 && (int)Singleton<MyInfo>.Instance.m_TalkType < 40000)
		   || ((int)Singleton<MyInfo>.Instance.m_TalkType > 40002) )
	    {
			PlayerPrefs.SetInt(strBaseKey + Singleton<MyInfo>.Instance.m_TalkType, 1);
			PlayerPrefs.Save();
		}
		
		m_ObjButtonSkip.SetActive(false);
		
		m_bCountTime	= false;
		m_fWaitTime		= 0.0f;
		
		// The first talk keeps its orientation and its black background object, only turned almost
		// transparent.
		if(Singleton<MyInfo>.Instance.m_TalkType != emTalkType.emTalkType_FirstTalk)
		{
			SingletonNotCreate<CAccelerometerManager>.Instance.Change_Orientation( true );
			
			Set_BlackGround( false );
			Set_HoleGround( false );
		}
		else
		{
			m_ObjBlackGround.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.01f);
		}
		
		m_ObjMYTalkBoard.transform.localPosition	= new Vector3(-2000.0f,0.0f,0.0f);
		m_ObjBossTalkBOard.transform.localPosition	= new Vector3(2000.0f,0.0f,0.0f);
		m_ObjPasserbyBoard.transform.localPosition	= new Vector3(2000.0f,0.0f,0.0f);
		
		m_UITextMyTalk.mText = string.Empty;
		m_UITextBossTalk.mText = string.Empty;
		m_UITextPasserbyTalk.mText = string.Empty;

		// Faces are hidden only for boss talks below 30.
		if((int)Singleton<MyInfo>.Instance.m_TalkType < 30)
		{

		m_PSCTalkBossFace.gameObject.SetActive(false);
		m_PSCTalkMyFace.gameObject.SetActive(false);
		}
		
		if(_skeletonAnimation != null)
		{
			_skeletonAnimation.Reset();
			_skeletonAnimation.state.ClearTrack(0);

			_skeletonAnimation	=	null;
		}
		
		Destroy(_objPrefabFace);

		// Tutorial items are dropped so a later talk starts without stale targets.
		m_ListTutorialItems.Clear();
		//!레이드 보스전에서 보스의 웃음 소리  때문에 대화창 나온 경우 강제로 false로 만들어 준다.
		if(SingletonNotCreate<CMainSceneManager>.Instance.m_bBossLaugh)
			SingletonNotCreate<CMainSceneManager>.Instance.m_bBossLaugh	=	false;

		m_ObjMYTalkBoard.SetActive(false);
		m_ObjBossTalkBOard.SetActive(false);
		
		m_bTalkEnd	=	true;
		
		m_bTalking	= false;//!어떤 행동을 대사창이 차단해야 할때 체크하기 위해 사용.
		
		ctutorialItem = null;

		if(_bOnlyFirstTalk)
		{
			// Re-enables the map camera and saves the first-talk preference again.
			SingletonNotCreate<CMapManager>.Instance.m_MapCamera.enabled	=	true;

			PlayerPrefs.SetInt("OnlyFirstTalk", 1);

			PlayerPrefs.Save();
		}
	}
	
	private void Show_Text()
	{
		emTalkType talkType = Singleton<MyInfo>.Instance.m_TalkType;
		// Rows keep their data order. m_TalkIndex indexes this list directly, so an index past the
		// last row throws.
		System.Collections.Generic.IEnumerable<AllTalkData> currentTalk = from AllTalkData in Singleton<CLocalizeManager>.Instance.TALKDATA.dataArray
															where AllTalkData.TalkType == (int)talkType
															select AllTalkData
															;

		List<AllTalkData> talkData = new List<AllTalkData>();
		foreach(var talk in currentTalk)
			talkData.Add(talk);

			AllTalkData currentText = talkData[m_TalkIndex];

		if(currentText.ObjectType == (int)emTalkObjectType.Me)//!케빈의 대사면
		{
			// A face type of -1 leaves the current face unchanged.
			if(currentText.TalkManFaceType != -1)//!케빈의 표정이 셋팅되어 있다면
			{
				if(!m_PSCTalkMyFace.gameObject.activeSelf)
				{
					m_PSCTalkMyFace.gameObject.SetActive(true);
				}

				m_PSCTalkMyFace.SetSprite("Kevin_" + currentText.TalkManFaceType);
			}
		}
		else if(currentText.ObjectType == (int)emTalkObjectType.Boss)//!보스 대사이면
		{
			// The row sets the boss only when both its boss type and face are given. Otherwise the
			// boss chosen in Cor_Start_Talk or by an earlier row stays.
			if(currentText.TalkBossType != -1 && currentText.TalkManFaceType != -1)//!보스의 종류가 셋팅되어 있다면
			{
				//!보스의 종류를 셋팅한다.
				Singleton<MyInfo>.Instance.m_TalkBossType = (emTalkBossType)currentText.TalkBossType;
			}
			
			// The face atlas comes from the boss's bundle. The sprite name joins boss type and
			// face, e.g. boss 2 with face 3 gives c_boss_2_3. Nothing changes if the bundle
			// instance is null.
			SimpleSpritePacker.SPInstance spi	=	Singleton<MyInfo>.Instance.GetBossFaceBundleSPInstance((int)Singleton<MyInfo>.Instance.m_TalkBossType, Singleton<MyInfo>.Instance.GetBossFaceBundleIndex((int)Singleton<MyInfo>.Instance.m_TalkBossType));
			if(spi != null)
			{
				m_PSCTalkBossFace.m_AtlasImagePacker	=	null;
				m_PSCTalkBossFace.m_AtlasImagePacker	=	spi;
				m_PSCTalkBossFace.ReSet_AtlasImagePacker();
				//!보스의 종류에 따라서 보카롤라는 셋팅이 다름.
				m_PSCTalkBossFace.SetSprite("c_boss_"+(int)Singleton<MyInfo>.Instance.m_TalkBossType+"_"+currentText.TalkManFaceType);
			}
		
		}

		// In the costume tutorial, board taps, skip and the timer are all off, so rows advance
		// through ActionTutorial.
		if(Singleton<MyInfo>.Instance.m_TalkType == emTalkType.emTalkType_CostumeTutorialTalk)
		{
			m_ObjMYTalkBoard.GetComponent<Button>().enabled = false;
			m_ObjBossTalkBOard.GetComponent<Button>().enabled = false;
			m_ObjPasserbyBoard.GetComponent<Button>().enabled = false;
			
			//!터치 스킵 버튼도 차단한다.
			m_ObjButtonSkip.SetActive(false);
			
			//!카운트 시간을 카운트 하지 않는다.
			m_bCountTime = false;
			
			// EventType 1 rows darken everything except a hole over the item registered under the
			// row's TalkIndex. With no item registered the method returns before the line is
			// shown.
			if(currentText.EventType == 1)//!이벤트 행동을 하기 전이라면. 구멍 버튼으로 행동하게 한다.
			{
				Set_BlackGround(false);
				Set_HoleGround(true);
				Show_Finger(false);

				CTutorialItem tutorialItem = FindTutorialItem(currentText.TalkIndex);
				if(tutorialItem == null) return;
				ctutorialItem = tutorialItem;

				
				m_ObjHoleGround.transform.position = tutorialItem._gameObject.transform.position;
			}
			else //!이벤트가 인지되었다면 손가락 나타남.
			{
				Show_Finger(true);
				Set_BlackGround(true);
				Set_HoleGround(false);
			}
			
			// Object types Me and 5 both go through Show_TalkBoard.
			if(currentText.ObjectType == (int)emTalkObjectType.Me || currentText.ObjectType == 5) // 내 대사이거나 시스템 대사이면
			{
				Show_TalkBoard((emTalkObjectType)currentText.ObjectType, currentText.Text);
				m_ObjButtonSkip.SetActive(false);
			}
			else if(currentText.ObjectType == 2)
			{
				// Type 2 rows move my board and the passerby board straight to rest with no tween.
				m_ObjMYTalkBoard.transform.localPosition = new Vector3(-2000.0f, 0.0f,0.0f);
				m_ObjPasserbyBoard.transform.localPosition = new Vector3(2000.0f, 0.0f,0.0f);
				m_bMyTalkIn = false;
				m_bPasserbyTalkIn = false;
			}
			else
			{
				//!현재대사가 마지막 이고 ObjectType마저 -1을 가진다.
				if(currentText.ObjectType == -1)
				{
					// Last row of the costume tutorial: close the talk, then apply the chosen
					// slot. Online it goes to the server; offline the file is saved and the
					// character switched; an unchanged slot only switches the character.
					Set_BlackGround(true);
					
					SingletonNotCreate<CAccelerometerManager>.Instance.Change_Orientation( false );
					
					m_bTalkEnd = true;
	
					Close_Talk();

					// 코스튬 장착 세이브 & 서버 전송
					if(CFileManger.mcd_userInfo.iSlotIndex != Singleton<MyInfo>.Instance.SelectSlotIndex)
					{
						if(Singleton<MyInfo>.Instance.isOnline && SingletonNotCreate<CMainSceneManager>.Instance.CheckReachAbliltyNetwork())
						{
							Singleton<MyInfo>.Instance.eDressDealType = emDressDealType.Equip;
							StartCoroutine(Singleton<CDataManager>.Instance.SendCostumePossessionToServer());
						}
						else
						{
							CFileManger.mcd_userInfo.iSlotIndex = Singleton<MyInfo>.Instance.SelectSlotIndex;
							CFileManger.SaveUserInfoFile();
							CMapSelectCharacterManager.ChangeCharacter();
						}
					}
					else
					{
						CMapSelectCharacterManager.ChangeCharacter();
					}
					// Marks the tutorial done and hands control back to the map. The talk type is
					// reset so later code no longer sees the costume tutorial.
					CFileManger.mcd_userInfo.iCoustume_Tutorial = 1;

					SingletonNotCreate<CMapManager>.Instance.Finish_CostumeTutorial();
					
					ClearTutorialItem();

					Singleton<MyInfo>.Instance.m_TalkType = emTalkType.emTalkType_None;
				}
			}
		}
		else
		{
			
			// In normal talks every row except ObjectType -1 is shown and re-enables tapping on
			// the boards; -1 ends the talk.
			if(currentText.ObjectType != -1)
			{
				m_ObjMYTalkBoard.GetComponent<Button>().enabled = true;
				m_ObjBossTalkBOard.GetComponent<Button>().enabled = true;
				m_ObjPasserbyBoard.GetComponent<Button>().enabled = true;
				
				Show_TalkBoard((emTalkObjectType)currentText.ObjectType, currentText.Text);
				
				if(Singleton<MyInfo>.Instance.m_TalkType == emTalkType.emTalkType_FirstTalk)
				{
					m_ObjButtonSkip.transform.localPosition	= new Vector3(20.0f, -770.0f, 0.0f);
				}
				else
				{
					m_ObjButtonSkip.transform.localPosition	= new Vector3(20.0f, -770.0f, 0.0f);
				}
				
			}
			else
			{
				Set_BlackGround(true);
				
				SingletonNotCreate<CAccelerometerManager>.Instance.Change_Orientation( false );
				
				m_bTalkEnd = true;

				Close_Talk();

				// Ending the first talk lifts the dark layer and starts the boss move.
				if(Singleton<MyInfo>.Instance.m_TalkType == emTalkType.emTalkType_FirstTalk)
				{
					m_ObjTalkBlack.SetActive(false);

					SingletonNotCreate<CMapManager>.Instance.Move_Boss();
				}
			}
		}
	}
	
	public void SetColliderTalkBoard(bool enabled)
	{
		if(enabled)
		{
			m_ObjMYTalkBoard.GetComponent<Button>().enabled = true;
			m_ObjBossTalkBOard.GetComponent<Button>().enabled = true;
			m_ObjPasserbyBoard.GetComponent<Button>().enabled = true;
		}
		else
		{
			m_ObjMYTalkBoard.GetComponent<Button>().enabled = false;
			m_ObjBossTalkBOard.GetComponent<Button>().enabled = false;
			m_ObjPasserbyBoard.GetComponent<Button>().enabled = false;
		}
	}
	/// <summary>
	/// Restarts the spine animation on track 0. Nothing happens until a skeleton is assigned.
	/// </summary>
	private void ChangeKavineAnimation(string strAnimationName, bool isLoop)
	{
		if(this._skeletonAnimation != null)
		{
			this._skeletonAnimation.Reset();
			this._skeletonAnimation.state.ClearTrack(0);		// 현황트랙 지우기
			
			this._skeletonAnimation.state.SetAnimation(0, strAnimationName, isLoop);
		}
	}
	
	
	#region Screen Changing
	public	void		OnScreenChange(emOrientation type)
	{

	}
	#endregion

	
}
