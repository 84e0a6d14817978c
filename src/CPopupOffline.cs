/*
 * Shows a popup telling the player the game is offline or running as a guest, with either a plain
 * OK button or a Facebook login button. Init_Popup fills the labels, picks which button is active,
 * then calls Move_LargeBoard(false) to drop the inherited _objMainBoard in from above. The close
 * and OK handlers both call Move_LargeBoard(true), whose closing tween ends by calling
 * Destroy_Popup so the main scene manager removes the popup. The Facebook handler starts an
 * in-game login coroutine and leaves the popup open.
 */
using UnityEngine;

public class CPopupOffline : CBasePopup
{
    public UGUI_CustomText m_UITextTitle;
    public UGUI_CustomText m_UITextDescription;
    public UGUI_CustomText m_UITextButtonText;
	public PackerSpriteChanger m_PSCKevin;

    public GameObject m_ButtonOK;
    public GameObject m_ButtonFacebook;
    public GameObject m_ButtonClose;
    /// <summary>
    /// Set by Init_Popup; when true the Facebook button replaces the OK button.
    /// </summary>
    bool _bShowFacebookButton;
    /// <summary>
    /// Chooses the description text; values other than Offline and Facebook leave the description
    /// as the prefab has it.
    /// </summary>
    emConnectPopup _PopupType;

    public GameObject ObjFacebookReward;
    public UGUI_CustomText UIText_FacebookRewardCount;
    public UGUI_CustomText UIText_FacebookConnect;

    /// <summary>
    /// The base-class hooks do nothing here; all setup happens in Init_Popup.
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
    public override void OnScreenChange(emOrientation type)
    {
    }
    void OnDestroy()
    {
        m_UITextTitle = null;
        m_UITextDescription = null;
        m_UITextButtonText = null;
        m_ButtonOK = null;
        m_ButtonClose = null;
    }

    /// <summary>
    /// 닫기버튼 눌림.
    /// </summary>
    public void Click_CloseButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
        Move_LargeBoard(true);
    }

    /// <summary>
    /// FACEBOOK 연결
    /// </summary>
    public void Click_FacebookButton()
    {
        // The coroutine runs on this popup, so Unity stops it if this GameObject is destroyed or
        // deactivated before it finishes.
        StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CorLoginInGame(true, false));
    }

    /// <summary>
    /// OK 버튼 눌림.
    /// </summary>
    public void Click_OkButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        Move_LargeBoard(true);
    }

    /// <summary>
    /// 팝업 삭제
    /// </summary>
    void Destroy_Popup()
    {
        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupOffline();
    }

    /// <summary>
    /// 큰 팝업 움직임.
    /// </summary>
    /// <param name="isClose"></param>
    public void Move_LargeBoard(bool isClose)
    {
        if (isClose == false)
        {
            transform.localPosition = Vector3.zero;
            TweenPosition tweenMove = null;
            // Reuses a TweenPosition already on the board or adds one, so repeated calls drive a
            // single tween.
            if (_objMainBoard.GetComponent<TweenPosition>() == null)
                tweenMove = _objMainBoard.AddComponent<TweenPosition>();
            else
                tweenMove = _objMainBoard.GetComponent<TweenPosition>();

            tweenMove.ResetToBeginning();
			tweenMove.from = new Vector3(0.0f, 2000.0f, 0.0f);
            tweenMove.to = new Vector3(0.0f, 0.0f, 0.0f);
            tweenMove.duration = 0.5f;
            tweenMove.ignoreTimeScale = false;			
            // TweenPosition places the board at from*(1-f)+to*f, with f taken from this curve:
            // y=2000 at the start, y=-100 at 70% of the 0.5 s (f=1.05), then y=0.
            tweenMove.animationCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 0.0f), new Keyframe(0.7f, 1.05f, 0.0f, 0.0f), new Keyframe(1.0f, 1.0f, 0.0f, 0.0f));
            tweenMove.Play();
        }
        else
        {
            TweenPosition tweenMove = null;
            if (_objMainBoard.GetComponent<TweenPosition>() == null)
                tweenMove = _objMainBoard.AddComponent<TweenPosition>();
            else
                tweenMove = _objMainBoard.GetComponent<TweenPosition>();

            tweenMove.ResetToBeginning();
			tweenMove.from = new Vector3(0.0f, -2000.0f, 0.0f);
            tweenMove.to = new Vector3(0.0f, 0.0f, 0.0f);
            tweenMove.duration = 0.5f;
            tweenMove.ignoreTimeScale = false;
            // With the curve running 1, 1.05, 0, the board starts at centre, rises to y=+100 at
            // 30% of the time, then falls to y=-2000 below the screen.
            tweenMove.animationCurve = new AnimationCurve(new Keyframe(0.0f, 1.0f, 0.0f, 0.0f), new Keyframe(0.3f, 1.05f, 0.0f, 0.0f), new Keyframe(1.0f, 0.0f, 0.0f, 0.0f));

            EventDelegate mLaegePopup = new EventDelegate();
            // Destroy_Popup is looked up by name when the tween finishes, so renaming it stops the
            // popup from being removed without any compile error.
            mLaegePopup.Set(gameObject.GetComponent<CPopupOffline>(), "Destroy_Popup");
            tweenMove.SetOnFinished(mLaegePopup);
            tweenMove.Play();
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
        }
    }


    /// <summary>
    /// 초기화.
    /// </summary>
	public void Init_Popup(emConnectPopup mType, bool ShowFacebookLogin)
    {        

		_bShowFacebookButton = ShowFacebookLogin;
		_PopupType = mType;

		_objMainBoard.transform.localPosition = new Vector3(0.0f, 2000.0f, 0.0f);
		m_UITextTitle.mText = string.Empty;
		if( _PopupType == emConnectPopup.Offline )
        {            
            string sDesc = string.Format( CLocalizeManager.GetLocalizeText("ID_OffLine"), "OFFLINE" );
			CLocalizeManager.LocalizeLabel( m_UITextDescription, "ID_OffLine", sDesc );            
        }
        else if (_PopupType == emConnectPopup.Facebook)
        {
            string sDesc = string.Format(CLocalizeManager.GetLocalizeText("ID_OffLine_Guest"), "GUEST");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_OffLine_Guest", sDesc); 
        }


        
        if (_bShowFacebookButton == true )
        {
            m_ButtonOK.SetActive(false);
            m_ButtonFacebook.SetActive(true);

            CLocalizeManager.LocalizeLabel(UIText_FacebookConnect, "ID_PopupSetting_Connect");
            // The encrypted pref defaults to "0", so unless "1" has been stored the reward badge
            // shows and the connect label moves to (55, 3).
            if(CEncPlayerPreData.GetEncString("FirstFacebook", "0") == "1")
            {
                ObjFacebookReward.SetActive(false);
            }
            else
            {
                UIText_FacebookConnect.transform.localPosition = new Vector3(55.0f, 3.0f, 0.0f);
                ObjFacebookReward.SetActive(true);

                if(UIText_FacebookRewardCount != null)
                {
                    CLocalizeManager.LocalizeLabel(UIText_FacebookRewardCount, "ID_PopupSetting_FBGiftCount", "20");
                }
            }
        }
        else
        {
            m_ButtonOK.SetActive(true);
            m_ButtonFacebook.SetActive(false);
            CLocalizeManager.LocalizeLabel( m_UITextButtonText, "ID_PopupText_OK");
        }

        Move_LargeBoard(false);
    }

}
