/*
 * Keeps the canvas scaler's width/height match in step with screen orientation. It subscribes to
 * the orientation manager's change event while alive and applies the current orientation once in
 * Start. In landscape it matches width (0), and in portrait it matches height (1).
 */
using UnityEngine;

public class CCanvasScalerController : MonoBehaviour 
{
    private UnityEngine.UI.CanvasScaler _CanvasScaler;

    private void Awake()
    {
        _CanvasScaler = this.GetComponent<UnityEngine.UI.CanvasScaler>();
        COrientationManager.OnScreenChangeEvent += OnScreenChange;
    }

    void OnDestroy()
    {
        COrientationManager.OnScreenChangeEvent -= OnScreenChange;
    }

    void Start()
    {
        if (CUtil.GetOrientationType() == emOrientation.LandscapView)
            OnScreenChange(emOrientation.LandscapView);
        else
            OnScreenChange(emOrientation.PortraitView);
    }

    public void OnScreenChange(emOrientation type)
    {
        if (type == emOrientation.LandscapView)
            _CanvasScaler.matchWidthOrHeight = 0;
        else if (type == emOrientation.PortraitView)
            _CanvasScaler.matchWidthOrHeight = 1;
    }
}
