/*
 * Shows a terms-agreement popup with two checkboxes, two scrollers whose items open web pages, and
 * an OK button that only works once both boxes are checked. Each checkbox handler flips its flag
 * and marker, then redraws the button as enabled or greyed through Set_Button. Init_Popup resets
 * the checks, builds the button's font wrapper and starts the slide-in, whose finish callback
 * fills the scrollers via Create_Text. OK saves the agreement in encrypted prefs and slides the
 * board out, and the finish callback of that tween destroys the popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

#region Enum

#endregion

public class CPopupTerms : CBasePopup
{
#region Public Data

    public EnhancedUI.EnhancedScroller verticalScrollerInfo;

    public EnhancedUI.EnhancedScroller verticalScrollerTerms;
    
	public UGUI_CustomText m_UITextTitle = null;

	public UGUI_CustomText m_UITextCheckInfo = null;

	public UGUI_CustomText m_UITextCheckTerms = null;

	public UGUI_CustomText m_UITextButtonOk = null;

	public GameObject	m_ObjCheckInfo = null;

	public GameObject	m_ObjCheckTerms = null;

	public PackerSpriteChanger m_PSCButton = null;
	
	/// <summary>
	/// Created in Init_Popup. Set_Button dereferences it, so Init_Popup must run before any
	/// checkbox handler.
	/// </summary>
	private FontProperty _FpButtonText = null;

	/// <summary>
	/// Checked states of the two boxes; the OK button counts as enabled only when both are true.
	/// </summary>
	private bool _bPushInfo = false;

	private bool _bPushTerms = false;
#endregion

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

	public override void OnDestroy()
	{
		verticalScrollerInfo = null;
		verticalScrollerTerms = null;
		
		m_UITextTitle = null;
        m_UITextCheckInfo = null;
        m_UITextCheckTerms = null;
        m_UITextButtonOk = null;
        
        m_ObjCheckInfo = null;
        m_ObjCheckTerms = null;
        
        _FpButtonText = null;
	}

    void Awake()
    {
        // Hooks the scroller item clicks at Awake, before Init_Popup or Create_Text fill the
        // scrollers.
        verticalScrollerInfo.itemSelected = VerticalItemInfoSelected;

        verticalScrollerTerms.itemSelected = VerticalItemTermsSelected;
    }
    
    private void VerticalItemInfoSelected(EnhancedUI.ListItemBase listItemBase)
    {
        CTermsListItem item = listItemBase as CTermsListItem;

        // Opens the page externally through Unity; the popup itself stays as it is.
        Application.OpenURL("https://account.example/resources/html/s_privacy_KR.html");
    }

	private void VerticalItemTermsSelected(EnhancedUI.ListItemBase listItemBase)
    {
        CTermsListItem item = listItemBase as CTermsListItem;

        Application.OpenURL("https://account.example/resources/html/agreementDetail_KR.html");
    }

	public void Click_CheckInfo()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

		// A first click checks the box and shows its marker, and a second click unchecks it.
		if( !_bPushInfo )
		{
			_bPushInfo = true;
			m_ObjCheckInfo.SetActive(true);
		}
		else
		{
			_bPushInfo = false;
			m_ObjCheckInfo.SetActive(false);
		}

		// Recomputed after every toggle, so unchecking either box greys the button again.
		if(_bPushInfo && _bPushTerms)
		{
			Set_Button(true);
		}
		else
		{
			Set_Button(false);
		}
	}

	public void Click_CheckTerms()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
	
		if( !_bPushTerms )
		{
			_bPushTerms = true;
			m_ObjCheckTerms.SetActive(true);
		}
		else
		{
			_bPushTerms = false;
			m_ObjCheckTerms.SetActive(false);
		}

        if( _bPushInfo && _bPushTerms )
        {
			Set_Button(true);
        }
		else
		{
			Set_Button(false);
		}
	}

	public void Click_Ok()
	{
		// Both boxes must be checked; otherwise the click is ignored with no sound. Agreement is
		// recorded as 1 under the ShowTerms key before the slide-out starts.
		if( _bPushInfo && _bPushTerms )
		{
			CEncPlayerPreData.SetEncInt("ShowTerms", 1);

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);

			Move_LargeBoard(true);
		}
	}

	private void Destroy_Popup()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupTerms();
	}

	public void Init_Popup()
	{
		_objMainBoard.transform.localPosition = new Vector3(-1500.0f, 0.0f, 0.0f);
		
		CLocalizeManager.LocalizeLabel("이용약관", m_UITextTitle);
		CLocalizeManager.LocalizeLabel("약관에 동의합니다.", m_UITextCheckInfo);
		CLocalizeManager.LocalizeLabel("약관에 동의합니다.", m_UITextCheckTerms);

		m_ObjCheckInfo.SetActive(false);
		m_ObjCheckTerms.SetActive(false);

		// The wrapper must exist before Set_Button(false) uses it on the next line.
		_FpButtonText = new FontProperty(m_UITextButtonOk.transform);
		Set_Button(false);

        Move_LargeBoard(false);
	}

	/// <summary>
	/// Only changes the look: label colours and sprite. Clicks still reach Click_Ok, which checks
	/// the flags itself.
	/// </summary>
	private void Set_Button(bool isShow)
	{
		if( isShow )
		{
			CLocalizeManager.LocalizeLabel("확인", _FpButtonText.CustomText);
			_FpButtonText.SetColor(Map_Define.COLORBLUE_BTN_LABEL_ENABLE, Map_Define.COLORBLUE_BTN_LABEL_ENABLE_OUTLINE, Map_Define.COLORBLUE_BTN_LABEL_ENABLE_SHADOW);

			m_PSCButton.SetSprite("b_bb");
		}
		else
		{
			CLocalizeManager.LocalizeLabel("확인", _FpButtonText.CustomText);
			_FpButtonText.SetColor(Map_Define.COLOR_BTN_LABEL_DISABLE, Map_Define.COLOR_BTN_LABEL_DISABLE_OUTLINE, Map_Define.COLOR_BTN_LABEL_DISABLE_SHADOW);

			m_PSCButton.SetSprite("b_gray");
		}
	}
	
	/// <summary>
	/// Each scroller is reloaded with a one-item list, so each shows a single entry. The second
	/// number passed to Reload differs: 300 for the info list and 600 for the terms list.
	/// </summary>
	private void Create_Text()
	{
		List<object> data = new List<object>();
		CFileManger.mcd_SNS _SNS = new CFileManger.mcd_SNS();
				
		_SNS.strFeedType = "0";
		data.Add( _SNS );
		
		
		verticalScrollerInfo.Reload(data, 300f);

		
		List<object> data2 = new List<object>();
		CFileManger.mcd_SNS _SNS2 = new CFileManger.mcd_SNS();
				
		_SNS2.strFeedType = "0";
		data2.Add( _SNS2 );
		
		
		verticalScrollerTerms.Reload(data2, 600f);
	}
	
	public void Move_LargeBoard(bool isClose)
	{
		if (isClose == false)
		{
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
			act.animationCurve = new AnimationCurve(
				new Keyframe(0f, 0f, 0f, 0f),
				new Keyframe(0.7f, 1.05f, 0f, 0f),
				new Keyframe(1f, 1f, 0f, 0f));

			// Create_Text is bound by name and runs only after the slide-in finishes, so renaming
			// it stops the scrollers from being filled.
			EventDelegate Ed = new EventDelegate();
			Ed.Set(gameObject.GetComponent<CPopupTerms>(), "Create_Text");
			act.SetOnFinished(Ed);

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
			// The reverse curve ends at 0, which leaves the board at x −1500; the finish callback
			// then calls Destroy_Popup.
			act.animationCurve = new AnimationCurve(
				new Keyframe(0f, 1f, 0f, 0f),
				new Keyframe(0.3f, 1.05f, 0f, 0f),
				new Keyframe(1f, 0f, 0f, 0f));

			EventDelegate Ed = new EventDelegate();
			Ed.Set(gameObject.GetComponent<CPopupTerms>(), "Destroy_Popup");
			act.SetOnFinished(Ed);

			act.Play();	

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
		}
	}
}
