/*
 * Publishes the scene's effect objects and prologue camera through a static instance, which Awake
 * sets and OnDestroy clears, so other code can reach them while this object exists.
 */
using UnityEngine;

public class CMapEffectManager : MonoBehaviour {

    private static CMapEffectManager s_instance = null;
    public static CMapEffectManager instance
    {
        get
        {
            return s_instance;
        }
    }

    public GameObject m_ObjCamelEffect;
    public GameObject m_ObjRabbitEffect;
    public GameObject m_ObjZebraEffect;
    public GameObject m_ObjUnicornEffect;
    public GameObject m_ObjKebinEffect;
    
    public Camera m_PrologEffectCamera;
    
    // Use this for initialization
	void Awake () {
	    // A later instance that wakes replaces any earlier one.
	    s_instance = this;
	}
	
	void OnDestroy () {
        m_ObjCamelEffect = null;
        m_ObjRabbitEffect = null;
        m_ObjZebraEffect = null;
        m_ObjUnicornEffect = null;
        m_ObjKebinEffect = null;

        m_PrologEffectCamera = null;

        s_instance = null;
	}
}
