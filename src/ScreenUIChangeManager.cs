/*
 * Keeps a UIRoot's manual height matched to screen orientation: 1280 in portrait, 720 in
 * landscape. Start applies the height once, and Update then polls every frame, changing the height
 * only when the screen moves between the portrait and landscape families. PreOrientation holds the
 * orientation seen at Start or at the last family change.
 */
using UnityEngine;

public class ScreenUIChangeManager : MonoBehaviour {

    UIRoot m_RootUI = null;
    ScreenOrientation PreOrientation;

    void Awake()
    {
        // Awake fetches the UIRoot before Start uses it, so this component must sit on the same
        // object as a UIRoot.
        m_RootUI = this.GetComponent<UIRoot>();
        
    }

    void Start() {
        PreOrientation = Screen.orientation;
        Init_Screen();        
    }

    void Init_Screen() {

        // Any orientation not listed leaves the height as set in the inspector.
        if (Screen.orientation == ScreenOrientation.Portrait)
        {
            m_RootUI.manualHeight = 1280;
        }
        else if (Screen.orientation == ScreenOrientation.PortraitUpsideDown)
        {
            m_RootUI.manualHeight = 1280;
        }
        else if (Screen.orientation == ScreenOrientation.LandscapeLeft)
        {
            m_RootUI.manualHeight = 720;
        }
        else if (Screen.orientation == ScreenOrientation.LandscapeRight)
        {
            m_RootUI.manualHeight = 720;
        }
    
    }
    void Update() {
        if (PreOrientation != Screen.orientation)
        {
            if (Screen.orientation == ScreenOrientation.Portrait)
            {
                // Flipping within a family, e.g. Portrait to PortraitUpsideDown, leaves
                // PreOrientation as it was, so the outer check stays true every frame until the
                // family changes.
                if (PreOrientation == ScreenOrientation.Portrait ||
                    PreOrientation == ScreenOrientation.PortraitUpsideDown)
                {

                }
                else
                {
                    // Only a family change updates PreOrientation and the height; e.g.
                    // LandscapeLeft to Portrait sets 1280.
                    PreOrientation = Screen.orientation;
                    m_RootUI.manualHeight = 1280;
                }                
            }
            else if (Screen.orientation == ScreenOrientation.PortraitUpsideDown)
            {
                if (PreOrientation == ScreenOrientation.Portrait ||
                    PreOrientation == ScreenOrientation.PortraitUpsideDown)
                {

                }
                else
                {
                    PreOrientation = Screen.orientation;
                    m_RootUI.manualHeight = 1280;
                }                
            }
            else if (Screen.orientation == ScreenOrientation.LandscapeLeft)
            {
                if (PreOrientation == ScreenOrientation.LandscapeLeft ||
                    PreOrientation == ScreenOrientation.LandscapeRight)
                {

                }
                else
                {
                    PreOrientation = Screen.orientation;
                    // Portrait or upside-down to either landscape side sets 720.
                    m_RootUI.manualHeight = 720;
                }                
            }
            else if (Screen.orientation == ScreenOrientation.LandscapeRight)
            {
                if (PreOrientation == ScreenOrientation.LandscapeLeft ||
                    PreOrientation == ScreenOrientation.LandscapeRight)
                {

                }
                else
                {
                    PreOrientation = Screen.orientation;
                    m_RootUI.manualHeight = 720;
                }                
            }        
        }        
    }
}
