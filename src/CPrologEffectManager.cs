/*
 * Places five prolog effect objects at fixed local positions chosen by orientation type. Start
 * applies the layout once, and Update reapplies it whenever Screen.orientation differs from the
 * value last stored. Landscape and portrait each have their own table of positions, written out in
 * both methods, so a position change must be made in both places.
 */
using UnityEngine;

public class CPrologEffectManager : MonoBehaviour 
{
	private ScreenOrientation PreOrientation;
	public GameObject	m_ObjEffectCamel;
	public GameObject	m_ObjEffectKebin;
	public GameObject	m_ObjEffectRabbit;
	public GameObject	m_ObjEffectUnicorn;
	public GameObject	m_ObjEffectZebra;

	// Use this for initialization
	void Awake ()
	{
		PreOrientation = Screen.orientation;
	}

	// Use this for initialization
	void Start ()
	{
		// If the orientation type is neither landscape nor portrait, the objects keep their scene
		// positions.
		if( CUtil.GetOrientationType() == emOrientation.LandscapView )
		{
			// All five references must be assigned in the scene, since each one is written here.
			m_ObjEffectCamel.transform.localPosition	= new Vector3(-230.0f,  1550.0f,  0.0f);
			m_ObjEffectKebin.transform.localPosition	= new Vector3(-50.0f,  1350.0f,  0.0f);
			m_ObjEffectRabbit.transform.localPosition	= new Vector3(350.0f,  1250.0f,  0.0f);
			m_ObjEffectUnicorn.transform.localPosition	= new Vector3(200.0f,   1500.0f, 0.0f);
			m_ObjEffectZebra.transform.localPosition	= new Vector3(-400.0f,  1150.0f, 0.0f);
		}
		else if( CUtil.GetOrientationType() == emOrientation.PortraitView )
		{
			m_ObjEffectCamel.transform.localPosition	= new Vector3(-145.0f,  1620.0f,  0.0f);
			m_ObjEffectKebin.transform.localPosition	= new Vector3(-150.0f,  1350.0f,  0.0f);
			m_ObjEffectRabbit.transform.localPosition	= new Vector3(230.0f,   1200.0f,  0.0f);
			m_ObjEffectUnicorn.transform.localPosition	= new Vector3(150.0f,   1450.0f, 0.0f);
			// The two-argument Vector3 constructor sets z to 0, matching the other entries.
			m_ObjEffectZebra.transform.localPosition	= new Vector3(-280.0f,  1100.0f);
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if( this.PreOrientation != Screen.orientation )
		{
			// Storing the new orientation first means the layout is applied once per change, not
			// every frame.
			this.PreOrientation	= Screen.orientation;
			
			if( CUtil.GetOrientationType() == emOrientation.LandscapView )
			{
				m_ObjEffectCamel.transform.localPosition	= new Vector3(-230.0f,  1550.0f,  0.0f);
				m_ObjEffectKebin.transform.localPosition	= new Vector3(-50.0f,  1350.0f,  0.0f);
				m_ObjEffectRabbit.transform.localPosition	= new Vector3(350.0f,  1250.0f,  0.0f);
				m_ObjEffectUnicorn.transform.localPosition	= new Vector3(200.0f,   1500.0f, 0.0f);
				m_ObjEffectZebra.transform.localPosition	= new Vector3(-400.0f,  1150.0f, 0.0f);
			}
			else if( CUtil.GetOrientationType() == emOrientation.PortraitView )
			{
				m_ObjEffectCamel.transform.localPosition	= new Vector3(-145.0f,  1620.0f,  0.0f);
				m_ObjEffectKebin.transform.localPosition	= new Vector3(-150.0f,  1350.0f,  0.0f);
				m_ObjEffectRabbit.transform.localPosition	= new Vector3(230.0f,   1200.0f,  0.0f);
				m_ObjEffectUnicorn.transform.localPosition	= new Vector3(150.0f,   1450.0f, 0.0f);
				m_ObjEffectZebra.transform.localPosition	= new Vector3(-280.0f,  1100.0f);
			}
		}

	}
}
