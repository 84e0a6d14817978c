/*
 * Every public method turns m_Char on and then forwards to the CSpinePrologAniManager on it:
 * Show_Boss passes an animation type, and each other method calls the matching Change_ method.
 */
using UnityEngine;

public class CPrologAniManager : MonoBehaviour 
{
    /// <summary>
    /// Must carry a CSpinePrologAniManager. Otherwise GetComponent returns null and every Show_
    /// call throws.
    /// </summary>
    public GameObject m_Char;
    public Map_Define.emSpineMapAnimalType m_Type = Map_Define.emSpineMapAnimalType.emSpineMapAnimalType_GOOSE;

    void OnDestroy()
    {
        m_Char = null;
    }

    public void Show_Boss(Map_Define.emSpineMapAnimalAniType mType)
    {
        // The object is activated first, so the Spine component is on an active object when the
        // animation request reaches it.
        m_Char.SetActive(true);
        m_Char.GetComponent<CSpinePrologAniManager>().Show_AnimalAni(mType);
    }

    public void Show_Camel()
    {
        m_Char.SetActive(true);
        m_Char.GetComponent<CSpinePrologAniManager>().Change_Camel();
    }

    public void Show_Rabbit()
    {
        m_Char.SetActive(true);
        m_Char.GetComponent<CSpinePrologAniManager>().Change_Rabbit();
    }

    public void Show_Zebra()
    {
        m_Char.SetActive(true);
        m_Char.GetComponent<CSpinePrologAniManager>().Change_Zebra();
    }

    public void Show_Unicorn()
    {
        m_Char.SetActive(true);
        m_Char.GetComponent<CSpinePrologAniManager>().Change_Unicorn();
    }

    public void Show_Kebin()
    {
        m_Char.SetActive(true);
        m_Char.GetComponent<CSpinePrologAniManager>().Change_Kebin();
    }
}
