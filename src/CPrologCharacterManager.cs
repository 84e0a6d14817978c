/*
 * Holds scene references to the human, prolog and map versions of each character, plus one more
 * object, and exposes them through a static instance set in Awake. If several exist, the last one
 * to wake wins. OnDestroy drops every reference and clears the static instance, so callers must
 * check the getter for null.
 */
using UnityEngine;
using UnityEngine.UI;

public class CPrologCharacterManager : MonoBehaviour
{
    public GameObject m_ObjHumanKebin;
    public GameObject m_ObjHumanCamel;
    public GameObject m_ObjHumanRabbit;
    public GameObject m_ObjHumanZebra;
    public GameObject m_ObjHumanUnicorn;
    public GameObject m_ObjMamon;

    public GameObject m_ObjPrologKebin;
    public GameObject m_ObjPrologCamel;
    public GameObject m_ObjPrologRabbit;
    public GameObject m_ObjPrologZebra;
    public GameObject m_ObjPrologUnicorn;

    public GameObject m_ObjMapCamel;
    public GameObject m_ObjMapRabbit;
    public GameObject m_ObjMapZebra;
    public GameObject m_ObjMapUnicorn;
    public GameObject m_ObjMapKebin;

    //-------------------------------------------------------------------------------------

    /// <summary>
    /// 전역으로 snippets를 쓸 수 있게 설정.
    /// </summary>
    private static CPrologCharacterManager s_instance = null;

     public static CPrologCharacterManager instance 
	 {
         get 
		 {
            // No instance is created here; a read before Awake returns null.
            if ( null == s_instance ) 
			{
			}
            return s_instance;
         }
     }
	//---------------------------------------------------------------------------------------------    
	//---------------------------------------------------------------------------------------------
    void Awake() 
	{
		s_instance	= this;
	}

	//-------------------------------------------------------------------------------------
	// 오브젝트 파괴 시점.
	void OnDestroy()
	{
		this.m_ObjHumanKebin		= null;
		this.m_ObjHumanCamel		= null;
		this.m_ObjHumanRabbit		= null;
		this.m_ObjHumanZebra		= null;
		this.m_ObjHumanUnicorn		= null;
		this.m_ObjMamon				= null;
		
		this.m_ObjPrologKebin		= null;
		this.m_ObjPrologCamel		= null;
		this.m_ObjPrologRabbit		= null;
		this.m_ObjPrologZebra		= null;
		this.m_ObjPrologUnicorn		= null;
		
		this.m_ObjMapCamel			= null;
		this.m_ObjMapRabbit			= null;
		this.m_ObjMapZebra			= null;
		this.m_ObjMapUnicorn		= null;
		this.m_ObjMapKebin			= null;

		// Clearing the static stops the getter from handing out a destroyed component.
		s_instance	= null;
	}
}
