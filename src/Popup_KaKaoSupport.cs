/*
 * Runs a support popup. Init_Popup localizes the five labels, skipping any that are unassigned,
 * then slides the main board in from above. Each link button plays a click sound and checks
 * network reachability. If the network is unreachable it shows the offline popup; otherwise it
 * passes a request code to the login wrapper or opens a web page. Closing plays the reverse slide
 * downward, and when that tween finishes, Destroy_Popup asks the main scene manager to tear the
 * popup down.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class Popup_KaKaoSupport : CBasePopup
{
    public UGUI_CustomText m_UITextTitle;
    public UGUI_CustomText m_UITextASK;
    public UGUI_CustomText m_UITextGameGuide;
    public UGUI_CustomText m_UITextFAQ;
    public UGUI_CustomText m_UITextAgreements;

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

    /// <summary>
    /// Drops the label references when Unity destroys this component.
    /// </summary>
    void OnDestroy()
    {
        m_UITextTitle = null;
        m_UITextASK = null;
        m_UITextGameGuide = null;
        m_UITextFAQ = null;
        m_UITextAgreements = null;
    }

    /// <summary>
    /// Invoked by name through the EventDelegate set in Move_LargeBoard's close branch, so renaming
    /// this method breaks the teardown after the close animation.
    /// </summary>
    void Destroy_Popup()
    {
        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupSupport();
    }

    public void Init_Popup()
    {
        // Each label is optional, and a null field is skipped, so a prefab that lacks one of these
        // texts still initializes.
        if (m_UITextTitle != null)
        {
            CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_Support_Support");
        }
        if (m_UITextASK != null)
        {
            CLocalizeManager.LocalizeLabel(m_UITextASK, "ID_Support_AskQuestion");
        }
        if (m_UITextGameGuide != null)
        {
            CLocalizeManager.LocalizeLabel(m_UITextGameGuide, "ID_Support_GameGuide");
        }
        if (m_UITextFAQ != null)
        {
            CLocalizeManager.LocalizeLabel(m_UITextFAQ, "ID_Support_FAQ");
        }
        if (m_UITextAgreements != null)
        {
            CLocalizeManager.LocalizeLabel(m_UITextAgreements, "ID_PopupSetting_Policy");
        }

        Move_LargeBoard(false);
    }

    public void Move_LargeBoard(bool isClose)
    {
        if (isClose == false)
        {
            // Puts the popup root back at its parent's origin, because the tween below moves only
            // the board object relative to it.
            this.transform.localPosition = Vector3.zero;

            TweenPosition tweenPos = null;
            // Reuses any TweenPosition already on the board rather than adding another each time
            // the popup opens.
            if (_objMainBoard.GetComponent<TweenPosition>() == null)
            {
                tweenPos = _objMainBoard.AddComponent<TweenPosition>();
            }
            else
            {
                tweenPos = _objMainBoard.GetComponent<TweenPosition>();
            }

            // Resets before setting the new endpoints, so a tween that finished earlier starts
            // again from factor zero.
            tweenPos.ResetToBeginning();
            tweenPos.from = new Vector3(0.0f, 2000.0f, 0.0f);
            tweenPos.to = new Vector3(0.0f, 0.0f, 0.0f);
            tweenPos.duration = 0.5f;
            tweenPos.ignoreTimeScale = false;

            // The curve gives the factor used to blend from and to over time. At time 0 the factor
            // is 0, so the board is at y 2000. At 0.7 the factor is 1.05, which overshoots to y
            // -100 (2000 - 1.05 × 2000). At 1.0 it settles at y 0, giving a 0.5 second drop with a
            // small bounce.
            Keyframe[] arrKeyframe = new Keyframe[] { new Keyframe(0.0f, 0.0f, 0.0f, 0.0f), new Keyframe(0.7f, 1.05f, 0.0f, 0.0f), new Keyframe(1.0f, 1.0f, 0.0f, 0.0f) };
            tweenPos.animationCurve = new AnimationCurve(arrKeyframe);
            tweenPos.Play();
        }
        else
        {
            TweenPosition tweenPos = null;
            if (_objMainBoard.GetComponent<TweenPosition>() == null)
            {
                tweenPos = _objMainBoard.AddComponent<TweenPosition>();
            }
            else
            {
                tweenPos = _objMainBoard.GetComponent<TweenPosition>();
            }

            tweenPos.ResetToBeginning();
            tweenPos.from = new Vector3(0.0f, -2000.0f, 0.0f);
            tweenPos.to = new Vector3(0.0f, 0.0f, 0.0f);
            tweenPos.duration = 0.5f;
            tweenPos.ignoreTimeScale = false;

            // This reversed curve starts at factor 1, which puts the board at to (y 0). At 0.3 the
            // factor of 1.05 lifts it to y 100. At the end the factor is 0, which leaves it at
            // from, y -2000, off the bottom of the screen.
            Keyframe[] keyframes = new Keyframe[] { new Keyframe(0.0f, 1.0f, 0.0f, 0.0f), new Keyframe(0.3f, 1.05f, 0.0f, 0.0f), new Keyframe(1.0f, 0.0f, 0.0f, 0.0f) };
            tweenPos.animationCurve = new AnimationCurve(keyframes);

            // When the tween finishes, Destroy_Popup runs on this component, so the popup is
            // removed only after the slide-out completes.
            EventDelegate del = new EventDelegate();
            del.Set(gameObject.GetComponent<Popup_KaKaoSupport>(), "Destroy_Popup");
            tweenPos.SetOnFinished(del);

            tweenPos.Play();

            // Plays the close sound as the slide begins; Click_CloseButton has already played its
            // own button sound before calling here.
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
        }
    }

    public void Click_CloseButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
        Move_LargeBoard(true);
    }

    public void Click_AskButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        // The reachability check comes first. When offline, the offline popup is shown and no
        // support request is made.
        if (SingletonNotCreate<CMainSceneManager>.Instance.CheckReachAbliltyNetwork() == false)
        {
            SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupOffline(emConnectPopup.Offline, false);
            return;
        }
        // Passes the code CONSULT; the guide and FAQ handlers differ only in the code they pass.
        SingletonNotCreate<CLoginWrapper>.Instance.Show_CustomerSupport("CONSULT");
    }

    public void Click_GameGuideButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        if (SingletonNotCreate<CMainSceneManager>.Instance.CheckReachAbliltyNetwork() == false)
        {
            SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupOffline(emConnectPopup.Offline, false);
            return;
        }
        SingletonNotCreate<CLoginWrapper>.Instance.Show_CustomerSupport("GUIDE");
    }

    public void Click_FAQButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        if (SingletonNotCreate<CMainSceneManager>.Instance.CheckReachAbliltyNetwork() == false)
        {
            SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupOffline(emConnectPopup.Offline, false);
            return;
        }
        SingletonNotCreate<CLoginWrapper>.Instance.Show_CustomerSupport("FAQ");
    }

    public void Click_AgreementsButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        if (SingletonNotCreate<CMainSceneManager>.Instance.CheckReachAbliltyNetwork() == false)
        {
            SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupOffline(emConnectPopup.Offline, false);
            return;
        }

        // Unlike the other buttons, this one opens the agreements page through Application.OpenURL
        // instead of the login wrapper.
        Application.OpenURL("https://account.publisher.example/resources/html/agreementDetail_KR.html");
    }

}
