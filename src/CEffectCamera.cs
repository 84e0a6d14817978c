/*
 * Keeps a persistent orthographic camera's size matched to the screen orientation: 5.05 for
 * landscape and 6.08 for portrait, as reported by CUtil.GetOrientationType. Other orientation
 * types leave the size unchanged.
 */
using UnityEngine;

public class CEffectCamera : Singleton<CEffectCamera>
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    private Camera m_MyCamera;
    private ScreenOrientation PreOrientation;

    // Use this for initialization
    void Start ()
    {
        m_MyCamera = this.GetComponent<Camera>();
        m_MyCamera = this.GetComponent<Camera>();

        if( CUtil.GetOrientationType() == emOrientation.LandscapView )
        {
            this.m_MyCamera.orthographicSize = 5.05f;
        }
        else if( CUtil.GetOrientationType() == emOrientation.Portrait )
        {
            this.m_MyCamera.orthographicSize = 6.08f;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Recomputes only when Screen.orientation changes. PreOrientation starts at the enum's
        // default value, so the first frame that differs from it also applies the size.
        if(PreOrientation != Screen.orientation)
        {
            PreOrientation = Screen.orientation;

            if( CUtil.GetOrientationType() == emOrientation.LandscapView )
            {
                this.m_MyCamera.orthographicSize = 5.05f;
            }
            else if( CUtil.GetOrientationType() == emOrientation.Portrait )
            {
                this.m_MyCamera.orthographicSize = 6.08f;
            }
        }
    }
}
