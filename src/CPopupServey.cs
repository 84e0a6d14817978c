/*
 * Shows a one-question survey popup whose title depends on the stage number, lets the player pick
 * one of six mutually exclusive answers, and sends the choice to the server through the data
 * manager. Init_Popup sets the title and starts a slide-in tween of the inherited main board.
 * Click_ButtonClose runs the reverse tween, and that tween's finish callback calls Destroy_Popup
 * so the scene manager removes the popup. The answer lives in m_nAnswer: the six check handlers
 * write it and Click_Send reads it, and sending is refused until a choice from 1 to 6 has been
 * made.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

#region Enum

#endregion

public class CPopupServey : CBasePopup
{
#region Public Data

	[SerializeField]
	public GameObject m_ObjButtonSend = null;

	[SerializeField]
	public GameObject m_ObjButtonClose = null;

	[SerializeField]
	public UGUI_CustomText m_UITextTitle1 = null;

	/// <summary>
	/// Six selection markers, one per answer. After any check handler runs, exactly one of them is
	/// shown, so they behave like a radio group.
	/// </summary>
	[SerializeField]
	public GameObject m_ObjEnd6S1 = null;

	[SerializeField]
	public GameObject m_ObjEnd6S2 = null;

	[SerializeField]
	public GameObject m_ObjEnd6S3 = null;

	[SerializeField]
	public GameObject m_ObjEnd6S4 = null;

	[SerializeField]
	public GameObject m_ObjEnd6S5 = null;

	[SerializeField]
	public GameObject m_ObjEnd6S6 = null;
#endregion

	/// <summary>
	/// Passed to the scene manager when the popup is destroyed, and to the server call together
	/// with the stage and answer.
	/// </summary>
	private emServeyType m_EmServeyType = emServeyType.NEW;

	private int m_nStageNumber = 1;
	
	/// <summary>
	/// Chosen answer, 1 to 6. Awake resets it to 0, and any value not above 0 means nothing is
	/// chosen yet, which makes Click_Send do nothing.
	/// </summary>
	private int m_nAnswer = -1;

#region CBasePopup 상속 함수
	public override void OnInit()
	{
	}

	public override void OnRenewal()
	{
	}
	
	public override void Callback_ClosePopup()
	{
		// 아무것도 없음
	}
			
	public override void OnScreenChange(emOrientation type)
	{
	}
#endregion
	
	/// <summary>
	/// Clears the inspector references when Unity destroys the component, so this component no
	/// longer holds the scene objects.
	/// </summary>
	void OnDestroy()
	{
		m_ObjButtonSend = null;
		m_ObjButtonClose = null;
		m_ObjEnd6S1 = null;
		m_ObjEnd6S2 = null;
		m_ObjEnd6S3 = null;
		m_ObjEnd6S4 = null;
		m_ObjEnd6S5 = null;
		m_ObjEnd6S6 = null;
	}

#region Public Function
	
#endregion

#region Private Function
	public void Init_Popup(emServeyType mType, int nStageNum)
	{
		// Matches the open tween's start position, so the board sits off-screen to the left before
		// Move_LargeBoard(false) animates it in.
		_objMainBoard.transform.localPosition = new Vector3(-1500.0f, 0.0f, 0.0f);

		m_EmServeyType 		= mType;
		m_nStageNumber 		= nStageNum;

        m_EmServeyType = emServeyType.NEW;
        // Default title for any stage not listed below; for example, stage 11 keeps this text, and
        // stages 10 and 135 set the same text explicitly.
        string szText = "지금까지 플레이한" + '\n' + "스테이지 재미 있었나요?";

        switch (m_nStageNumber) {
            case 10: szText = "지금까지 플레이한" + '\n' + "스테이지 재미 있었나요?"; break;
            case 12: szText = "가로 모드는" + '\n' + "재미 있었나요?"; break;
            case 46: szText = "물모드는" + '\n' + "재미 있었나요?"; break;    
            case 53: szText = "가로 모드는" + '\n' + "재미 있었나요?"; break;
            case 100: szText = "물모드는" + '\n' + "재미 있었나요?"; break;
            case 120: szText = "가로 모드는" + '\n' + "재미 있었나요?"; break;
            case 121: szText = "다중모드는" + '\n' + "재미 있었나요?"; break;
            case 126: szText = "다중모드는" + '\n' + "재미 있었나요?"; break;
            case 132: szText = "물모드는" + '\n' + "재미 있었나요?"; break;
            case 135: szText = "지금까지 플레이한" + '\n' + "스테이지 재미 있었나요?"; break;
             
        }

		// The chosen text is handed to the localizer, which fills the title label.
		CLocalizeManager.LocalizeLabel(szText, m_UITextTitle1);
		m_ObjButtonClose.SetActive(false);


        Move_LargeBoard(false);
	}

	/// <summary>
	/// Slides the board in (false) or out (true) with one TweenPosition kept on the board, added on
	/// first use and reused after. It is reset each time so a replay starts from the curve's
	/// beginning. The position follows from plus (to minus from) times the curve value, so a curve
	/// value above 1 overshoots past the target.
	/// </summary>
	public void Move_LargeBoard(bool isClose)
	{
		if (isClose == false)
		{
			// Puts the popup root at the origin so only the board's tween decides where the board
			// appears.
			transform.localPosition = Vector3.zero;

			TweenPosition act = null;
			if (_objMainBoard.GetComponent<TweenPosition>() == null)
			{
				act = _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				act = _objMainBoard.GetComponent<TweenPosition>();
			}
			
			act.ResetToBeginning();
			act.from = new Vector3(-1500.0f, 0.0f, 0.0f);
			act.to = new Vector3(0.0f, 0.0f, 0.0f);
			act.duration = 0.5f;
			act.ignoreTimeScale = false;
			// The curve rises from 0 to 1.05 at 70% and settles at 1. With from x −1500 and to x
			// 0, x goes from −1500 to about +75 (−1500 + 1500 × 1.05) and back to 0.
			act.animationCurve = new AnimationCurve(
				new Keyframe(0f, 0f, 0f, 0f),
				new Keyframe(0.7f, 1.05f, 0f, 0f),
				new Keyframe(1f, 1f, 0f, 0f));
			act.Play();	
		}
		else
		{
			TweenPosition act = null;
			if (_objMainBoard.GetComponent<TweenPosition>() == null)
			{
				act = _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				act = _objMainBoard.GetComponent<TweenPosition>();
			}
			
			act.ResetToBeginning();
			act.from = new Vector3(-1500.0f, 0.0f, 0.0f);
			act.to = new Vector3(0.0f, 0.0f, 0.0f);
			act.duration = 0.5f;
			act.ignoreTimeScale = false;
			// Reverse curve: it starts at 1 (x 0), peaks at 1.05 (x about +75) at 30%, then drops
			// to 0, which leaves the board at x −1500, off-screen again.
			act.animationCurve = new AnimationCurve(
				new Keyframe(0f, 1f, 0f, 0f),
				new Keyframe(0.3f, 1.05f, 0f, 0f),
				new Keyframe(1f, 0f, 0f, 0f));

			// The finish callback names Destroy_Popup by string, so renaming that method breaks
			// removal of the popup after the slide-out.
			EventDelegate Ed = new EventDelegate();
			Ed.Set(gameObject.GetComponent<CPopupServey>(), "Destroy_Popup");
			act.SetOnFinished(Ed);
			act.Play();	

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
		}
	}

	private void Destroy_Popup()
	{
		// Removal is handed to the scene manager along with the stored survey type.
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupServey(m_EmServeyType);
	}
#endregion

	public void Click_ButtonClose()
	{
		// Plays the button sound first; Move_LargeBoard(true) then also plays the popup-close
		// sound.
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
        Move_LargeBoard(true);
	}

	public void Click_CheckEnd6S1()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

		// All six handlers follow the same pattern: store the answer number and show only the
		// matching marker.
		m_nAnswer				= 1;
		m_ObjEnd6S1.SetActive(true);
		m_ObjEnd6S2.SetActive(false);
		m_ObjEnd6S3.SetActive(false);
		m_ObjEnd6S4.SetActive(false);
		m_ObjEnd6S5.SetActive(false);
		m_ObjEnd6S6.SetActive(false);					
	}
	
	public void Click_CheckEnd6S2()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
	
		m_nAnswer				= 2;	
		m_ObjEnd6S1.SetActive(false);
		m_ObjEnd6S2.SetActive(true);
		m_ObjEnd6S3.SetActive(false);
		m_ObjEnd6S4.SetActive(false);
		m_ObjEnd6S5.SetActive(false);
		m_ObjEnd6S6.SetActive(false);					
	}
	
	public void Click_CheckEnd6S3()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
	
		m_nAnswer				= 3;	
		m_ObjEnd6S1.SetActive(false);
		m_ObjEnd6S2.SetActive(false);
		m_ObjEnd6S3.SetActive(true);
		m_ObjEnd6S4.SetActive(false);
		m_ObjEnd6S5.SetActive(false);
		m_ObjEnd6S6.SetActive(false);	
	}
	
	public void Click_CheckEnd6S4()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
	
		m_nAnswer				= 4;	
		m_ObjEnd6S1.SetActive(false);
		m_ObjEnd6S2.SetActive(false);
		m_ObjEnd6S3.SetActive(false);
		m_ObjEnd6S4.SetActive(true);
		m_ObjEnd6S5.SetActive(false);
		m_ObjEnd6S6.SetActive(false);	
	}
	
	public void Click_CheckEnd6S5()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
	
		m_nAnswer				= 5;	
		m_ObjEnd6S1.SetActive(false);
		m_ObjEnd6S2.SetActive(false);
		m_ObjEnd6S3.SetActive(false);
		m_ObjEnd6S4.SetActive(false);
		m_ObjEnd6S5.SetActive(true);
		m_ObjEnd6S6.SetActive(false);
	}	
	
	public void Click_CheckEnd6S6()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
	
		m_nAnswer				= 6;	
		m_ObjEnd6S1.SetActive(false);
		m_ObjEnd6S2.SetActive(false);
		m_ObjEnd6S3.SetActive(false);
		m_ObjEnd6S4.SetActive(false);
		m_ObjEnd6S5.SetActive(false);
		m_ObjEnd6S6.SetActive(true);		
	}
	// Use this for initialization
	void Awake()
	{
		m_nAnswer = 0;
	}
	
	//--------------------------------------------------------
	// 받은 명령
	//--------------------------------------------------------
	public void Click_Send()
	{
		// Runs only once an answer from 1 to 6 has been chosen; with 0 nothing happens and the
		// popup stays open. The coroutine runs on this component, so destroying the popup stops
		// it.
		if(m_nAnswer > 0)
		{
			StartCoroutine(Singleton<CDataManager>.Instance.SendSurveyToServer(m_EmServeyType, m_nStageNumber, m_nAnswer));				
		}
	}
}
