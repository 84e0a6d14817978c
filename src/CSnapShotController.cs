/*
 * Turns per-frame pointer input into press, drag, click, double-click and pinch callbacks for
 * subclasses, and does so only while UICamera reports no hovered object. Update calls
 * OnControllerUpdate first, then checks multi-touch, touch-down and touch-up in that order. A
 * touch-down counts only when a raycast from SnapshotCamera hits a collider, and that hit is
 * stored in Hit. Positions are viewport coordinates with y doubled. startDelta is shared by
 * GetDelta and is reset on press and release, so drags report movement since the previous frame.
 */
using UnityEngine;

public class CSnapShotController : CNode
{
    [HideInInspector]
    public Camera SnapshotCamera;
    /// <summary>
    /// Maximum seconds between the touch-up times of two clicks for the second to also raise
    /// OnControllerDoubleClick.
    /// </summary>
    public float DoubleClickDefineThreshold = 0.35f;
    /// <summary>
    /// Maximum viewport distance between press and release positions for a release to count as a
    /// click.
    /// </summary>
    public float ClickDefineThreshold = 0.01f;

    // PRIVATE FUNCTIONALITY
    private bool _isPress = false;
    private RaycastHit _hit;
    private Vector3 _startClick;
    private Vector3 _lastClick;
    /// <summary>
    /// Time.time of the most recent click, compared against the next click to detect a double
    /// click.
    /// </summary>
    private float _fClickTime = 0;

    /// <summary>
    /// Position that GetDelta measures from; set on press and release, and moved forward by each
    /// GetDelta call.
    /// </summary>
    protected Vector3 startDelta;

    public Vector3 _StartClick
    {
        get
        {
            return _startClick;
        }
    }

    public virtual RaycastHit Hit
    {
        set
        {
            _hit = value;
        }
        get
        {
            return _hit;
        }
    }

    virtual public void OnControllerPress(bool isPress){ }
    virtual public void OnControllerDrag(Vector3 delta){ }
    virtual public void OnControllerClick(){ }
    virtual public void OnControllerDoubleClick(){ }
    virtual public void OnControllerMultiTouch(float diff){ }
    virtual public void OnControllerRud(){ }
    virtual public void OnControllerUpdate(){ }
    virtual public void OnControllerUpdateReturn(){ }

    void Update()
    {
        OnControllerUpdate();
        if (null == UICamera.hoveredObject)
        {
            if( CSnapShotInputManager.IsMultiTouch() )
            {
                // Returning here skips press, release and drag handling for the whole frame.
                OnControllerMultiTouch( GetMultiTouchDiff() );

                return;
            }
            if( CSnapShotInputManager.IsTouchDown() )
            {
                // A press that misses every collider is ignored, so _isPress stays false and no
                // drag follows.
                if( !IsHit() ) return;
                OnControllerPress( true );
                startDelta = GetPosition();
                _startClick = GetPosition();
                _isPress = true;
            }
            if( CSnapShotInputManager.IsTouchUp() )
            {
                OnControllerPress( false );
                _isPress = false;
                startDelta = GetPosition();
                _lastClick = GetPosition();
                // Example: a press at (0.5, 1.0) and a release at (0.505, 1.0) are 0.005 apart,
                // which is within 0.01, so this is a click.
                if( IsClick() )
                {
                    var fTime = Time.time;
                    OnControllerClick();
                    // Example: clicks at 10.0 and 10.3 give 10.35 > 10.3, a double click; a third
                    // click at 10.6 also counts, because _fClickTime has moved to 10.3.
                    if( _fClickTime + DoubleClickDefineThreshold > fTime )
                    {
                        OnControllerDoubleClick();
                    }
                    _fClickTime = fTime;
                }
            }
            if( _isPress )
            {
                // On the press frame this reports a zero delta, since startDelta was just set to
                // the current position.
                OnControllerDrag( GetDelta() );
            }
            if( !_isPress )
            {
                OnControllerUpdateReturn();
            }
        }
        else
        {
            // Hovering UI while pressed ends the press and calls OnControllerUpdateReturn once,
            // without calling OnControllerPress(false).
            if( _isPress )
            {
                _isPress = false;
                OnControllerUpdateReturn();
            }
        }
    }

    private bool IsClick()
    {
        float fDist = Vector3.Distance(_startClick, _lastClick);
        return fDist <= ClickDefineThreshold;
    }

    private bool IsHit()
    {
        Ray ray = SnapshotCamera.ScreenPointToRay( CSnapShotInputManager.InputPosition() );

        if (Physics.Raycast(ray, out  _hit))
            return true;

        return false;
    }

    public Vector3 GetDelta()
    {
        // Consumes the movement, so the next call measures only motion made after this one.
        Vector3 vDelta = GetPosition() - startDelta;
        startDelta = GetPosition();
        return vDelta;
    }

    public Vector3 GetPosition()
    {
        Vector3 vPos = SnapshotCamera.ScreenToViewportPoint(CSnapShotInputManager.InputPosition());
        // Doubling y makes the vertical range 0 to 2 while x stays 0 to 1.
        vPos.y *= 2f;
        return vPos;
    }

    private float GetMultiTouchDiff()
    {
        Touch t1 = Input.GetTouch(0);
        Touch t2 = Input.GetTouch(1);

        // Subtracting deltaPosition gives each finger's position in the previous frame.
        Vector2 t1Prev = t1.position - t1.deltaPosition;
        Vector2 t2Prev = t2.position - t2.deltaPosition;

        float dPrev = (t1Prev - t2Prev).magnitude;
        float dCur = (t1.position - t2.position).magnitude;

        // Positive when the fingers moved closer together, negative when they spread apart.
        return ( dPrev - dCur );
    }

    public void Movement( Vector3 delta )
    {
        // Only x and y of delta are applied; z is dropped.
        localPosition += CUtil.GetVector3(delta.x, delta.y, 0 );
    }
}
