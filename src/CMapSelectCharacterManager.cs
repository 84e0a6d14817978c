/*
 * Only Show_Circle does anything, toggling m_Circle when it is assigned; the other lifecycle and
 * public methods have empty bodies, and Awake stores the most recently awakened component in the
 * static instance field.
 */
using UnityEngine;


public class CMapSelectCharacterManager : MonoBehaviour
{
	#region public variable

	public GameObject m_Circle;
	public GameObject m_Character;
	public GameObject m_CharacterOffset;

	#endregion

	#region private variable - 

	GameObject m_PrefabCharacter 	= null;

	/// <summary>
	/// Overwritten by each Awake, so with several of these components in the scene only the last
	/// one to wake is kept.
	/// </summary>
	static CMapSelectCharacterManager instance = null;
	#endregion

	#region public mehthod

	void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start () 
	{

	}

	void OnEnable()
	{

	}

	void OnDisable()
	{

	}

	void OnDestroy()
	{
		
	}
	

	public static void ChangeCharacter()
	{

	}
	


	public void RenewalCharacter()
	{

	}

	public void Show_StayAni()
	{

	}

	public void Show_Circle( bool isShow )
	{
		if( m_Circle != null )
		{
			m_Circle.SetActive( isShow );
		}
	}
	#endregion
}
