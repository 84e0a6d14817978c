/*
 * Shows a short text popup whose colour animation depends on a percentage, then hides itself after
 * 1.75 seconds. SetRun stops any run still in progress first, so calling it again restarts the
 * timer rather than stacking runs.
 */
using UnityEngine;
using System.Collections;

public class CInBlockPoint : MonoBehaviour
{
    public RectTransform m_thisRectTrans;

    Animator m_Animator;
    UGUI_CustomText m_Text;
    Coroutine m_CurrentCoroutine;
    int m_Percent;
    void Awake()
    {
        m_thisRectTrans = this.GetComponent<RectTransform>();
        m_Animator = this.GetComponent<Animator>();
        m_Text = this.GetComponent<UGUI_CustomText>();
    }
    public void SetRun(string text, int percent = 0)
    {
        // Without this stop, an earlier run's coroutine would hide the popup partway through the
        // new one.
        if (m_CurrentCoroutine != null)
            StopCoroutine(m_CurrentCoroutine);

        this.gameObject.SetActive(true);
        m_Percent = percent;
        m_Text.mText = text;
        m_CurrentCoroutine = StartCoroutine(CorProcess());
    }
    IEnumerator CorProcess()
    {
        // The thresholds are strict: 61 and up is red, 31 to 60 is yellow, and anything lower
        // (including the default 0) uses the plain animation.
        if (m_Percent > 60)
            m_Animator.Play("InBlockPointRunRed");
        else if (m_Percent > 30)
            m_Animator.Play("InBlockPointRunYellow");
        else
            m_Animator.Play("InBlockPointRun");
        yield return new WaitForSeconds(1.75f);

        m_CurrentCoroutine = null;
        this.gameObject.SetActive(false);
    }
}
