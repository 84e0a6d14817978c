/*
 * Shows an invite-reward popup whose board slides in from above and slides out downward before the
 * popup is destroyed. Init_Popup places the inherited _objMainBoard off screen and reads the
 * invite count for a 1-based reward index. It then fills the two labels through CLocalizeManager
 * and starts the slide-in. Click_Ok, Click_Close and a click on the object named Button_Ok each
 * play the close sound and call Move_LargeBoard(true). That tween calls Destroy_Popup by name when
 * it finishes, so CMainSceneManager removes the popup.
 */
using UnityEngine;

public class CPopupInviteRewardManager : CBasePopup {

	public UGUI_CustomText m_UITextDesc;
	public UGUI_CustomText m_UITextButtonOk;

    public CPopupInviteRewardManager()
	{
	}

    // Init
    public override void OnInit()
    {
    }

    // Renewal
    public override void OnRenewal()
    {
    }

    // 콜백 함수 팝업 종료시 무조건 호출
    public override void Callback_ClosePopup()
    {
    }

    // 화면 전환시 호출
    public override void OnScreenChange(emOrientation type)
    {
    }

    void OnDestroy()
    {
		m_UITextDesc	= null;
		m_UITextButtonOk = null;
    }

	public void Click_Ok()
	{
        // Close 사운드
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
        this.Move_LargeBoard (true);
	}

	public void Click_Close()
	{
        // Close 사운드
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
        this.Move_LargeBoard (true);
	}

    void Click_Button(GameObject mObj)
    {
        if (mObj.name.Equals("Button_Ok"))
        {
            // Close 사운드
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
			this.Move_LargeBoard (true);
        }
    }

    void Destroy_Popup()
    {
        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupInviteReward();
    }

    public void Move_LargeBoard(bool isClose)
    {

        if (!isClose)
        {
            this.transform.localPosition = Vector3.zero;

            TweenPosition mTP = null;
            // The board keeps one TweenPosition that is reused if present, and ResetToBeginning
            // restarts it before from, to and the curve are replaced.
            if (this._objMainBoard.GetComponent<TweenPosition>() == null)
            {
                mTP = this._objMainBoard.AddComponent<TweenPosition>();
            }
            else
            {
                mTP = this._objMainBoard.GetComponent<TweenPosition>();
            }

            mTP.ResetToBeginning();
            mTP.from = new Vector3(0f, 2000, 0f);
            mTP.to = new Vector3(0, 0, 0);
            mTP.duration = 0.5f;
            mTP.ignoreTimeScale = false;

            // Key Frame 지정
            mTP.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(0.7f, 1.05f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));
            // The curve gives the tween factor. With from y 2000 and to y 0, factor 1.05 at time
            // 0.7 puts the board at y -100, so it overshoots by 100 before settling at 0.
            mTP.Play();
        }
        else
        {
            TweenPosition mTP = null;
            if (this._objMainBoard.GetComponent<TweenPosition>() == null)
            {
                mTP = this._objMainBoard.AddComponent<TweenPosition>();
            }
            else
            {
                mTP = this._objMainBoard.GetComponent<TweenPosition>();
            }

            mTP.ResetToBeginning();
            // Closing runs from y -2000 to 0 under a curve that goes 1, 1.05, 0. The board starts
            // at y 0, rises to y 100, then leaves at y -2000.
            mTP.from = new Vector3(0f, -2000, 0f);
            mTP.to = new Vector3(0f, 0, 0);
            mTP.duration = 0.5f;
            mTP.ignoreTimeScale = false;

            // Key Frame 지정
            mTP.animationCurve = new AnimationCurve(new Keyframe(0f, 1f, 0f, 0f), new Keyframe(0.3f, 1.05f, 0f, 0f), new Keyframe(1f, 0f, 0f, 0f));
            EventDelegate mEvent = new EventDelegate();
            // The finish handler is looked up by this method name string, so renaming
            // Destroy_Popup breaks the removal without a compile error.
            mEvent.Set(this.gameObject.GetComponent<CPopupInviteRewardManager>(), "Destroy_Popup");
            mTP.SetOnFinished(mEvent);
            mTP.Play();

            // Pop up 나가는 사운드
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
        }
    }

    /// <summary>
    /// Init Popup의 정보를 초기화 하며 ,팝업 애니메이션을 실행 시킨다. 
    /// </summary>
    public void Init_Popup(int nRewardIndex)
    {
        // 다이얼로그 시작 위치 바꿔주기
        _objMainBoard.transform.localPosition = new Vector3(0f, 2000, 0f);

        int nInviteCount = 3;

        try
        {
			// The index is 1-based, so index 1 reads element 0. An out-of-range index or a missing
			// list throws, is logged, and leaves the count at 3.
			nInviteCount  = SingletonNotCreate<CFileManger>.Instance.listInviteReward[nRewardIndex - 1].iInviteCount;
        }
        catch(System.Exception mException)
        {
            Debug.Log("Create_InviteList Error = " + mException);
        }

        string strDesc = string.Format(CLocalizeManager.GetLocalizeText("ID_PopupInviteReward_Text"),nInviteCount);
        CLocalizeManager.LocalizeLabel(m_UITextDesc, "ID_PopupInviteReward_Text",strDesc);
        CLocalizeManager.LocalizeLabel(m_UITextButtonOk, "ID_PopupCheckAttend_OK");

        this.Move_LargeBoard(false);
    }  
}
