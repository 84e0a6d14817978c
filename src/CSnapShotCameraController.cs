/*
 * Moves this object along its local z axis in response to multi-touch input. UpdateCameraForward
 * refuses to move further past the hard bounds of -0.5 and -4.5. InZoomLimit, run on every
 * controller update, pushes the object back once it passes the soft bounds of -0.8 and -4. When
 * the scene's input state returns to NONE, the main camera jumps back to the position it had at
 * Start.
 */
using UnityEngine;

public class CSnapShotCameraController : CSnapShotController
{
    #region Field
    Vector3 mainCamStartPosition;
    /// <summary>
    /// Static, so all instances share it; it is set only when the pressed hit is this object's own
    /// transform.
    /// </summary>
    public static bool IsPress = false;

    /// <summary>
    /// This speed is multiplied by smoothDeltaTime here and again by deltaTime inside
    /// UpdateCameraForward.
    /// </summary>
    float _fInReturnSpeed = 30f;             //제한영역으로 들어오기 까지의 속도값

    Vector3 _startpos = Vector3.zero;
    #endregion

    #region Declare
    public enum MovedLimit
    {
        None,
        Forward,
        Back
    }
    #endregion


    public void Start()
    {
        mainCamStartPosition = Camera.main.transform.position;

        Screen.orientation = ScreenOrientation.Portrait;

        SingletonNotCreate<CSnapShotSceneManager>.Instance.m_OnStateChange += OnStateChange;
    }

    void OnStateChange(CSnapShotSceneManager.INPUT_STATE state)
    {
        switch (state)
        {
            case CSnapShotSceneManager.INPUT_STATE.NONE:
                Camera.main.transform.position = mainCamStartPosition;
                break;
        }
    }

    public void OnDestroy()
    {
        Resources.UnloadUnusedAssets();
    }

    #region Event

    public override void OnControllerMultiTouch(float diff)
    {
        if (SingletonNotCreate<CSnapShotSceneManager>.Instance.CurrentState == CSnapShotSceneManager.INPUT_STATE.NONE)
        {
            // A positive diff moves z toward more negative values; this only happens while the
            // scene's input state is NONE.
            UpdateCameraForward(-diff * 0.2f);
        }
    }

    public override void OnControllerDrag(Vector3 delta)
    {
       
    }


    public override void OnControllerPress(bool isPress)
    {
        if (Hit.transform == transform)
            IsPress = isPress;
    }

    public override void OnControllerUpdate()
    {       
        InZoomLimit();
    }
    #endregion

    //카메라 줌 제한
    public void InZoomLimit()
    {
        // At 60 fps, z at -0.7 gives delta = -(0.0167 × 30) = -0.5 and a step of -0.5 × 0.0167 ≈
        // -0.008 per frame, repeated until z drops below -0.8.
        if (localPosition.z >= -0.8f)
            UpdateCameraForward(-(Time.smoothDeltaTime * _fInReturnSpeed));
        else if (localPosition.z <= -4f)
            UpdateCameraForward(Time.smoothDeltaTime * _fInReturnSpeed);
    }

    /// <summary>
    /// Movement past a hard bound is allowed only in the direction back toward the range. Both the
    /// delta and deltaTime scale the step.
    /// </summary>
    public void UpdateCameraForward(float delta)
    {
        if (GetLimitType() == MovedLimit.None)
            localPosition = CUtil.GetVector3(localPosition.x, localPosition.y,
                                                      localPosition.z + delta * Time.deltaTime);
        else if (GetLimitType() == MovedLimit.Forward && delta < 0)
            localPosition = CUtil.GetVector3(localPosition.x, localPosition.y,
                                                     localPosition.z + delta * Time.deltaTime);
        else if (GetLimitType() == MovedLimit.Back && delta > 0f)
            localPosition = CUtil.GetVector3(localPosition.x, localPosition.y,
                                                     localPosition.z + delta * Time.deltaTime);
    }

    public MovedLimit GetLimitType()
    {
        if (localPosition.z >= -0.5f)
            return MovedLimit.Forward;
        else if (localPosition.z <= -4.5f)
            return MovedLimit.Back;

        return MovedLimit.None;
    }
}
