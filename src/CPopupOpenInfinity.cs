/*
 * Shows a message popup with one OK button, its text taken from the ID_PopupOpenInfinity_*
 * localization keys. Init_Popup sets both labels, then Move_LargeBoard(false) slides the inherited
 * _objMainBoard in from above. Both click handlers call Move_LargeBoard(true), and when that
 * closing tween finishes it calls Destroy_Popup, which asks the main scene manager to remove the
 * popup.
 */
using UnityEngine;

public class CPopupOpenInfinity : CBasePopup
{
     public UGUI_CustomText m_UITextDescription;
     public UGUI_CustomText m_UITextButtonText;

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
        m_UITextDescription = null;
        m_UITextButtonText = null;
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
        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupOpenInfinity();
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
            if (_objMainBoard.GetComponent<TweenPosition>() == null)
                tweenMove = _objMainBoard.AddComponent<TweenPosition>();
            else
                tweenMove = _objMainBoard.GetComponent<TweenPosition>();

            tweenMove.ResetToBeginning();
			tweenMove.from = new Vector3(0.0f, 2000.0f, 0.0f);
            tweenMove.to = new Vector3(0.0f, 0.0f, 0.0f);
            tweenMove.duration = 0.5f;
            tweenMove.ignoreTimeScale = false;			
            // With from=(0,2000) and to=0, the curve peak f=1.05 at 70% of the 0.5 s puts the
            // board at y=-100 before it settles at y=0.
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
            // The board rises from centre to y=+100 at 30% of the time, then drops to y=-2000.
            tweenMove.animationCurve = new AnimationCurve(new Keyframe(0.0f, 1.0f, 0.0f, 0.0f), new Keyframe(0.3f, 1.05f, 0.0f, 0.0f), new Keyframe(1.0f, 0.0f, 0.0f, 0.0f));

            EventDelegate mLaegePopup = new EventDelegate();
            // Destroy_Popup is found by name at run time, so it must keep this exact name even
            // though it is private.
            mLaegePopup.Set(gameObject.GetComponent<CPopupOpenInfinity>(), "Destroy_Popup");
            tweenMove.SetOnFinished(mLaegePopup);
            tweenMove.Play();
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
        }
    }


    /// <summary>
    /// 초기화.
    /// </summary>
    public void Init_Popup()
    {
		// Places the board at the tween's start point above the screen before the entry tween
		// starts.
		_objMainBoard.transform.localPosition = new Vector3(0.0f, 2000.0f, 0.0f);
        CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupOpenInfinity_Desc");
        CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupOpenInfinity_Ok");
        Move_LargeBoard(false);
    }

}
