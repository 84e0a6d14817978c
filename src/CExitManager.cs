/*
 * Runs the exit confirmation popup in two modes: quitting the app or leaving the current level.
 * Init_Popup stores the mode, localizes the labels and drops the board in from above. In app mode
 * Yes quits at once; Yes in game mode, No and close all slide the board away. When the slide-out
 * finishes, Destroy_Popup removes the popup through the main scene manager and, only after Yes in
 * game mode, asks the game manager to exit the game. m_bButtonYes carries the choice from the
 * click to that callback.
 */
using UnityEngine;

public class CExitManager : CBasePopup
{
    public UGUI_CustomText                  m_UITextTitle;
    public UGUI_CustomText                  m_UITextDescription;
    public UGUI_CustomText                  m_UITextButtonNo;    
    public UGUI_CustomText                  m_UITextButtonYes;
    public GameObject m_ObjHeart;

    private Map_Define.emExitMode           m_emExitMode = Map_Define.emExitMode.emExitMode_AppExit;    
    /// <summary>
    /// Set by the Yes, No and close handlers and read in Destroy_Popup after the close tween; it
    /// decides whether the level is exited.
    /// </summary>
    private bool m_bButtonYes = false;

    public override void OnInit()   {

    }
    public override void OnRenewal() {

    }

    public override void Callback_ClosePopup()
    {        
    }
    public override void OnScreenChange(emOrientation type)
    {
    }
    /// <summary>
    /// Drops the UI references when the popup object is destroyed.
    /// </summary>
    public override void OnDestroy()
    {
        m_UITextTitle = null;
        m_UITextDescription = null;
        m_UITextButtonNo = null;
        m_UITextButtonYes = null;
        m_ObjHeart = null;
    }

    void Start() {	       
	}	

	/// <summary>
	/// Runs only after the slide-out ends, so the level exit happens once the popup has animated
	/// away.
	/// </summary>
	void Destroy_Popup()
    {
        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupExit();

        if (m_bButtonYes == true && m_emExitMode == Map_Define.emExitMode.emExitMode_GameMode)
        {
            SingletonNotCreate<CGameManager>.Instance.ExitGame();            
        }                           
    }

    public override void OnCloseClick() {
        // The guard lets the popup work when no exit-button singleton exists.
        if (SingletonNotCreate<CUIButtonExit>.Instance != null)
            SingletonNotCreate<CUIButtonExit>.Instance.isExitClick = false;

        m_bButtonYes = false;

        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
        Move_LargeBoard(true);  
    }

    public void OnYesClick()
    {
        m_bButtonYes = true;

        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        if (m_emExitMode == Map_Define.emExitMode.emExitMode_AppExit)
        {
            // App mode ends the application immediately, with no close animation.
            Application.Quit();
        }
        else if (m_emExitMode == Map_Define.emExitMode.emExitMode_GameMode)
        {
            // Resets m_nResultFailIndex to 0 before the board slides out and the level is exited.
            SingletonNotCreate<CMainSceneManager>.Instance.m_nResultFailIndex = 0;
            Move_LargeBoard(true);              
        }        
    }

    public void OnNoClick()
    {
        if(SingletonNotCreate<CUIButtonExit>.Instance != null)
            SingletonNotCreate<CUIButtonExit>.Instance.isExitClick = false;

        m_bButtonYes = false;
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
        Move_LargeBoard(true);              
    }

    /// <summary>
    /// Slides the main board vertically with a reused or newly added TweenPosition. false drops it
    /// in as the popup opens; true slides it away and then calls Destroy_Popup.
    /// </summary>
    public void Move_LargeBoard(bool isClose)
    {        
        if (isClose == false)
        {            
            this.transform.localPosition = Vector3.zero;
            TweenPosition tweenPosition = null;
            if (_objMainBoard.GetComponent<TweenPosition>() == null)
            {
                tweenPosition = _objMainBoard.AddComponent<TweenPosition>();
            }
            else
            {
                tweenPosition = _objMainBoard.GetComponent<TweenPosition>();
            }
            // Resetting first lets the same component replay from its start each time.
            tweenPosition.ResetToBeginning();
            tweenPosition.from = new Vector3(0f, 2000f, 0f);
            tweenPosition.to = new Vector3(0f, 0f, 0f);            
            tweenPosition.duration = 0.5f;
            tweenPosition.ignoreTimeScale = false;
            // The curve overshoots to 1.05 at 70% of the half second, so at 0.35 s the board sits
            // at y -100, just past centre, before settling at 0.
            tweenPosition.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f),
                                                              new Keyframe(0.7f, 1.05f, 0f, 0f),                                                              
                                                              new Keyframe(1f, 1f, 0f, 0f));			            
            tweenPosition.Play();                                                       
        }
        else
        {
            TweenPosition tweenPosition = null;
            if (_objMainBoard.GetComponent<TweenPosition>() == null)
            {
                tweenPosition = _objMainBoard.AddComponent<TweenPosition>();
            }
            else
            {
                tweenPosition = _objMainBoard.GetComponent<TweenPosition>();
            }
            tweenPosition.ResetToBeginning();
            // The curve runs from 1 down to 0, so the board starts at centre (factor 1 gives the
            // to value) and ends at y -2000. The factor of 1.05 at 30% lifts it to y 100 first.
            tweenPosition.from = new Vector3(0f, -2000f, 0f);
            tweenPosition.to = new Vector3(0f, 0f, 0f);
            tweenPosition.duration = 0.5f;
            tweenPosition.ignoreTimeScale = false;
            tweenPosition.animationCurve = new AnimationCurve(new Keyframe(0f, 1f, 0f, 0f),
                                                              new Keyframe(0.3f, 1.05f, 0f, 0f),
                                                              new Keyframe(1f, 0f, 0f, 0f));            
            EventDelegate eventDel = new EventDelegate();
            // Binds the finish callback by method name on this component, so Destroy_Popup must
            // keep its name and stay on CExitManager.
            eventDel.Set((MonoBehaviour)gameObject.GetComponent<CExitManager>(), "Destroy_Popup");
            tweenPosition.SetOnFinished(eventDel);
            tweenPosition.Play();

            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);            
        }        
    }


    public void Init_Popup(Map_Define.emExitMode memExitMode)
    {        
        // Hidden while mode and labels are set, then shown again just before the drop-in starts.
        this.gameObject.SetActive(false);

        m_emExitMode = memExitMode;        

        if(m_UITextButtonNo != null)
            CLocalizeManager.LocalizeLabel(m_UITextButtonNo, "ID_Exit_Cancel");
        if(m_UITextButtonYes != null)
            CLocalizeManager.LocalizeLabel(m_UITextButtonYes, "ID_Exit_Confirm");

        if(m_emExitMode == Map_Define.emExitMode.emExitMode_AppExit)
        {
            // The heart object is hidden and the title moved to y 60 only in app mode; game mode
            // leaves both as they are.
            m_ObjHeart.SetActive(false);
            if (m_UITextTitle != null)
            {
                CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_Exit_QuitGame");
                m_UITextTitle.transform.localPosition = new Vector3(0f, 60f, 0f);
            }
        }
        else if(m_emExitMode == Map_Define.emExitMode.emExitMode_GameMode)
        {
            if (m_UITextTitle != null)
            {
                CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_Exit_QuitLevel");
            }
        }

        this.gameObject.SetActive(true);
        Move_LargeBoard(false);
    }    
}
