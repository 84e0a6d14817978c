/*
 * Shows a reward popup that lists granted items in one of two layouts, chosen by an index.
 * Init_Popup fills the chosen layout and the labels, then starts Move_LargeBoard(false) as a
 * coroutine to slide the inherited _objMainBoard in from above. The close handler starts
 * Move_LargeBoard(true); the closing tween's finish callback runs Destroy_Popup, which asks the
 * main scene manager to remove the popup. Move_LargeBoard is an iterator, so its body runs only
 * when StartCoroutine drives it; a direct call does nothing.
 */
using UnityEngine;
using System.Collections;

public class CPopupPushReward : CBasePopup
{
    public UGUI_CustomText m_UITextTitle;
    public UGUI_CustomText m_UITextDesc;
    public UGUI_CustomText m_UITextButton;

    public UGUI_CustomText m_UITextItems3Count;
    public UGUI_CustomText m_UITextItems7Count1;
    public UGUI_CustomText m_UITextItems7Count2;

    public GameObject m_ObjItem3;
    public GameObject m_ObjItem7;
    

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

	void Start()
	{
	}

    #region Unity Button CallBack

    /// <summary>
    /// Close button
    /// </summary>
    public void Click_CloseButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
        StartCoroutine(Move_LargeBoard(true));
    }

    #endregion

    /// <summary>
    /// Destroy popup
    /// </summary>
    void Destroy_Popup()
    {
        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupPushReward();
    }

    public void Init_Popup(int nItemIndex)
    {
		_objMainBoard.transform.localPosition = new Vector3(0.0f, 2000.0f, 0.0f);
        

        // Index 1 shows the 3-item layout with one count of 3; every other value, including zero
        // and negatives, shows the 7-item layout with counts 3 and 1. Only the chosen object is
        // activated here; nothing here hides the other one.
        if(nItemIndex == 1)
        {
            m_ObjItem3.SetActive(true);
            CLocalizeManager.LocalizeLabel(m_UITextItems3Count, "ID_PopupReward_ItemCount", "3");
        }
        else
        {
            m_ObjItem7.SetActive(true);
            CLocalizeManager.LocalizeLabel(m_UITextItems7Count1, "ID_PopupReward_ItemCount", "3");
            CLocalizeManager.LocalizeLabel(m_UITextItems7Count2, "ID_PopupReward_ItemCount", "1");         
        }

        CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupReward_Rewarded");
        CLocalizeManager.LocalizeLabel(m_UITextDesc, "ID_PopupReward_ConnectReward");
        CLocalizeManager.LocalizeLabel(m_UITextButton, "ID_Reward_OK");      

        StartCoroutine(Move_LargeBoard(false));
    }


    /// <summary>
    /// Move large popup
    /// </summary>
    /// <param name="isClose"></param>
    public IEnumerator Move_LargeBoard(bool isClose)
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
            // Over 0.5 s the board moves from centre to y=+100 at 30% of the time, then to y=-2000
            // off the bottom.
            tweenMove.animationCurve = new AnimationCurve(new Keyframe(0.0f, 1.0f, 0.0f, 0.0f), new Keyframe(0.3f, 1.05f, 0.0f, 0.0f), new Keyframe(1.0f, 0.0f, 0.0f, 0.0f));

            EventDelegate mLaegePopup = new EventDelegate();
            // Destroy_Popup is bound by name, so renaming it stops the popup from being removed.
            mLaegePopup.Set(gameObject.GetComponent<CPopupPushReward>(), "Destroy_Popup");
            tweenMove.SetOnFinished(mLaegePopup);
            tweenMove.Play();

            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
            // Suspends for one frame and then ends the coroutine; the tween keeps running on its
            // own.
            yield return 0;
        }        
    }

}
