/*
 * Sets the camera's orthographic size for landscape or portrait, once in Start and again whenever
 * Screen.orientation changes; any other orientation type leaves the size unchanged.
 */
using UnityEngine;

public class CPrologEffectCameraManager : MonoBehaviour 
{
	private Camera m_MyCamera = null;
	private ScreenOrientation PreOrientation;
	// Use this for initialization
	void Awake ()
	{
		this.PreOrientation		= Screen.orientation;
	}

	void Start()
	{
		m_MyCamera	= this.GetComponent<Camera>();

		if( CUtil.GetOrientationType() == emOrientation.LandscapView )
		{
			m_MyCamera.orthographicSize	= 5.05f;
		}
		else if( CUtil.GetOrientationType() == emOrientation.PortraitView )
		{
			m_MyCamera.orthographicSize	= 6.427668f;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		// Awake records the starting orientation, so only real changes trigger a resize.
		if( this.PreOrientation != Screen.orientation )
		{
			this.PreOrientation	= Screen.orientation; 
			
			if( CUtil.GetOrientationType() == emOrientation.LandscapView )
			{
				m_MyCamera.orthographicSize	= 5.05f;
			}
			else if( CUtil.GetOrientationType() == emOrientation.PortraitView )
			{
				m_MyCamera.orthographicSize	= 6.427668f;
			}
		}
	}

}
