/*
 * Writes a string into a balloon label at font size 25 and leaves the second text object inactive.
 */
using UnityEngine;

public class CInBossBallon : MonoBehaviour
{
    UGUI_CustomText m_Text;
    public GameObject m_objText;
    public GameObject m_objText1;

    public GameObject m_objBackGround;

    Vector3 m_Scale;
    void Awake()
    {
        // m_objText must be assigned in the inspector and carry a UGUI_CustomText before Awake
        // runs.
        m_Text = m_objText.GetComponent<UGUI_CustomText>();
        m_Scale = new Vector3();
    }
    public void SetText(string v, bool isCommingSoon = false)
    {
        m_Text.mText = v;
        m_Text.mFontSize = 25;
        if(isCommingSoon)
            m_objText1.SetActive(false);
        else
            m_objText1.SetActive(true);

        m_objText1.SetActive(false);
    }
}
