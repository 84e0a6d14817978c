/*
 * Shows a table of ten ranking grades, each with a percentile band and a detail button, and ticks
 * the player's own grade. Init_Popup fills every label by fixed index, marks the current grade,
 * then calls Move_LargeBoard(false) to slide the inherited _objMainBoard in from the left. Each
 * Click_ButtonN asks the main scene manager for a description popup for grade N, and this popup
 * stays open. Closing slides the board back out to the left; when that tween finishes it calls
 * Destroy_Popup, which asks the scene manager to remove this popup.
 */
using UnityEngine;

public class CPopupRankingReward : CBasePopup 
{	
    /// <summary>
    /// Init_Popup indexes these arrays from 0 to 9, so each needs at least ten entries in the
    /// Inspector; index i belongs to grade i+1.
    /// </summary>
    public GameObject[] m_Check;
    public UGUI_CustomText[] m_UITextGrade;
    public UGUI_CustomText[] m_UITextRank; 
    public UGUI_CustomText[] m_UITextButton;

    /// <summary>
    /// The base hooks are left empty; the labels, the tick and the entry tween all come from
    /// Init_Popup.
    /// </summary>
    public override void OnInit () 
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

	private void Destroy_Popup()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupRankingReward();
	}

    public void Init_Popup()
    {
		// Places the board off-screen to the left, at the same x the entry tween starts from.
		_objMainBoard.transform.localPosition = new Vector3(-1500.0f, 0.0f, 0.0f);

        // The tick appears only for a Facebook login with a grade ID other than 100. The ID is
        // 1-based, so grade 3 ticks m_Check[2]; the ID must be in 1 to 10 here to stay inside the
        // array.
        if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin && SingletonNotCreate<CMainSceneManager>.Instance.m_nMyGradeID != 100)
		{
			m_Check[SingletonNotCreate<CMainSceneManager>.Instance.m_nMyGradeID - 1].SetActive(true);
		}
        
        CLocalizeManager.LocalizeLabel(m_UITextGrade[0], "ID_Grade_1");
        CLocalizeManager.LocalizeLabel(m_UITextGrade[1], "ID_Grade_2");
        CLocalizeManager.LocalizeLabel(m_UITextGrade[2], "ID_Grade_3");
        CLocalizeManager.LocalizeLabel(m_UITextGrade[3], "ID_Grade_4");
        CLocalizeManager.LocalizeLabel(m_UITextGrade[4], "ID_Grade_5");
        CLocalizeManager.LocalizeLabel(m_UITextGrade[5], "ID_Grade_6");
        CLocalizeManager.LocalizeLabel(m_UITextGrade[6], "ID_Grade_7");
        CLocalizeManager.LocalizeLabel(m_UITextGrade[7], "ID_Grade_8");
        CLocalizeManager.LocalizeLabel(m_UITextGrade[8], "ID_Grade_9");
        CLocalizeManager.LocalizeLabel(m_UITextGrade[9], "ID_Grade_10");

        // Each rank label gets the localized rank word, a line break and a percentile band. The
        // bands for rows 0 to 9 are 1%, then 2~10%, then steps of ten up to 61~70%, then 71~85%
        // and 86~100%.
        CLocalizeManager.LocalizeLabel(m_UITextRank[0], "ID_PopupRankingReward_Rank", CLocalizeManager.GetLocalizeText("ID_PopupRankingReward_Rank") + "\n1%");
        CLocalizeManager.LocalizeLabel(m_UITextRank[1], "ID_PopupRankingReward_Rank", CLocalizeManager.GetLocalizeText("ID_PopupRankingReward_Rank") + "\n2~10%");
        CLocalizeManager.LocalizeLabel(m_UITextRank[2], "ID_PopupRankingReward_Rank", CLocalizeManager.GetLocalizeText("ID_PopupRankingReward_Rank") + "\n11~20%");
        CLocalizeManager.LocalizeLabel(m_UITextRank[3], "ID_PopupRankingReward_Rank", CLocalizeManager.GetLocalizeText("ID_PopupRankingReward_Rank") + "\n21~30%");
        CLocalizeManager.LocalizeLabel(m_UITextRank[4], "ID_PopupRankingReward_Rank", CLocalizeManager.GetLocalizeText("ID_PopupRankingReward_Rank") + "\n31~40%");
        CLocalizeManager.LocalizeLabel(m_UITextRank[5], "ID_PopupRankingReward_Rank", CLocalizeManager.GetLocalizeText("ID_PopupRankingReward_Rank") + "\n41~50%");
        CLocalizeManager.LocalizeLabel(m_UITextRank[6], "ID_PopupRankingReward_Rank", CLocalizeManager.GetLocalizeText("ID_PopupRankingReward_Rank") + "\n51~60%");
        CLocalizeManager.LocalizeLabel(m_UITextRank[7], "ID_PopupRankingReward_Rank", CLocalizeManager.GetLocalizeText("ID_PopupRankingReward_Rank") + "\n61~70%");
        CLocalizeManager.LocalizeLabel(m_UITextRank[8], "ID_PopupRankingReward_Rank", CLocalizeManager.GetLocalizeText("ID_PopupRankingReward_Rank") + "\n71~85%");
        CLocalizeManager.LocalizeLabel(m_UITextRank[9], "ID_PopupRankingReward_Rank", CLocalizeManager.GetLocalizeText("ID_PopupRankingReward_Rank") + "\n86~100%");

        // Every row's button gets the same detail caption.
        CLocalizeManager.LocalizeLabel(m_UITextButton[0], "ID_PopupRankingReward_Detail");
        CLocalizeManager.LocalizeLabel(m_UITextButton[1], "ID_PopupRankingReward_Detail");
        CLocalizeManager.LocalizeLabel(m_UITextButton[2], "ID_PopupRankingReward_Detail");
        CLocalizeManager.LocalizeLabel(m_UITextButton[3], "ID_PopupRankingReward_Detail");
        CLocalizeManager.LocalizeLabel(m_UITextButton[4], "ID_PopupRankingReward_Detail");
        CLocalizeManager.LocalizeLabel(m_UITextButton[5], "ID_PopupRankingReward_Detail");
        CLocalizeManager.LocalizeLabel(m_UITextButton[6], "ID_PopupRankingReward_Detail");
        CLocalizeManager.LocalizeLabel(m_UITextButton[7], "ID_PopupRankingReward_Detail");
        CLocalizeManager.LocalizeLabel(m_UITextButton[8], "ID_PopupRankingReward_Detail");
        CLocalizeManager.LocalizeLabel(m_UITextButton[9], "ID_PopupRankingReward_Detail");

        // Runs after all the labels are filled, so the board enters with its final text.
        Move_LargeBoard(false);
    }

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
			// This is a horizontal slide: x=-1500*(1-f). At 70% of the 0.5 s, f=1.05 gives x=+75,
			// a small overshoot right of centre, before the board settles at 0.
			tweenMove.from = new Vector3(-1500.0f, 0.0f, 0.0f);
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
			// Closing uses the same from and to values. The curve runs 1, 1.05, 0, so the board
			// moves from centre to x=+75 at 30% of the time, then back out to x=-1500 on the left.
			tweenMove.from = new Vector3(-1500.0f, 0.0f, 0.0f);
            tweenMove.to = new Vector3(0.0f, 0.0f, 0.0f);
            tweenMove.duration = 0.5f;
            tweenMove.ignoreTimeScale = false;
            tweenMove.animationCurve = new AnimationCurve(new Keyframe(0.0f, 1.0f, 0.0f, 0.0f), new Keyframe(0.3f, 1.05f, 0.0f, 0.0f), new Keyframe(1.0f, 0.0f, 0.0f, 0.0f));

            EventDelegate mLaegePopup = new EventDelegate();
            // Destroy_Popup is private and is found by name when the tween finishes, so it must
            // keep this name.
            mLaegePopup.Set(gameObject.GetComponent<CPopupRankingReward>(), "Destroy_Popup");
            tweenMove.SetOnFinished(mLaegePopup);
            tweenMove.Play();
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
        }
    }


    public void Click_CloseButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
        Move_LargeBoard(true);
    }

    /// <summary>
    /// Buttons 1 to 10 pass their own 1-based grade number, the same numbering as the ID_Grade_N
    /// keys and the grade ID used for m_Check. Each click asks for another description popup and
    /// does not close this one.
    /// </summary>
    public void Click_Button1()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupRankingRewardDesc(1);
    }

    public void Click_Button2()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupRankingRewardDesc(2);
    }

    public void Click_Button3()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupRankingRewardDesc(3);
    }

    public void Click_Button4()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupRankingRewardDesc(4);
    }

    public void Click_Button5()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupRankingRewardDesc(5);
    }

    public void Click_Button6()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupRankingRewardDesc(6);
    }

    public void Click_Button7()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupRankingRewardDesc(7);
    }

    public void Click_Button8()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupRankingRewardDesc(8);
    }

    public void Click_Button9()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupRankingRewardDesc(9);
    }

    public void Click_Button10()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupRankingRewardDesc(10);
    }
}
