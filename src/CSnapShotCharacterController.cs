/*
 * Base behaviour for a draggable snapshot character. While the scene's input state is NONE,
 * dragging on the body collider moves the character in the world x/y plane. Each controller update
 * turns the character toward the snapshot camera, eases a separate rotation object toward the
 * orientation manager's rotation, and calls the virtual OnChangeAniamtionState when the animator
 * changes state. The return update nudges the character back whenever its body leaves the camera
 * viewport. Subclasses react to clicks through the protected animator and body fields.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class CSnapShotCharacterController : CSnapShotController
{
    #region Field
    public int Index;
    /// <summary>
    /// Static, so all characters share it; it is set on every press or release, whatever was hit.
    /// </summary>
    public static bool IsPress = false;

    [SerializeField]
    GameObject _objCharacterRotate;                 //애니메이션 Rotation 전담 오브젝트

    [SerializeField]
    protected Animator _anim;

    [SerializeField]
    protected GameObject _objBody;
  
    float _fRudTime;

    /// <summary>
    /// Last seen state of animator layer 0. Each update compares it by name hash to detect
    /// transitions.
    /// </summary>
    private AnimatorStateInfo _prevAnimatorState;
    CharacterMoveState _emMoveState;

    //뷰포트 강제이동 속도
    float _fInViewportSpeed = 2f;
    #endregion

    #region Property

    protected AnimatorStateInfo CurrentAnimatorState
    {
        get { return _anim.GetCurrentAnimatorStateInfo(0); }
    }

    public CharacterMoveState emMoveState
    {
        get { return _emMoveState; }
        set { _emMoveState = value; }
    }
    #endregion

    #region Declare
    public enum CharacterMoveState
    {
        None,       //건들인 적이 없음
        Rud,        //가볍게 건드림
        Move        //드래그하여 움직임               
    }

    public enum ViewPortLimit
    {
        None,
        Left,
        Right,
        Top,
        Bottom
    }
    #endregion

    public virtual void OnChangeAniamtionState()
    {
        
    }

    #region Event
    protected virtual void Start()
    {
        // Takes the camera from the scene manager's camera controller; Update_Rotation does
        // nothing while it is null. Seeding the previous state here stops the first update from
        // reporting a change.
        SnapshotCamera = SingletonNotCreate<CSnapShotSceneManager>.Instance.m_CameraController.SnapshotCamera;
        _prevAnimatorState = CurrentAnimatorState;
    }

    void OnDestroy()
    {
        _objCharacterRotate = null;

        Resources.UnloadUnusedAssets();
    }

    #endregion

    #region Control
    /// <summary>
    /// 선택한 캐릭터(_objBody의 Collider) 화면 터치중일 때 드래그 이벤트
    /// </summary>
    /// <param name="delta">델타 값</param>
    public override void OnControllerDrag(Vector3 delta)
    {
        if (SingletonNotCreate<CSnapShotSceneManager>.Instance.CurrentState != CSnapShotSceneManager.INPUT_STATE.NONE)
            return;

        // Reads the body collider as a CapsuleCollider. The screen delta is scaled by hit distance
        // plus the capsule diameter, so a farther character moves more for the same finger motion.
        // Example: delta (0.01, 0, 0), distance 3 and radius 0.5 give a move of 0.01 × 4 = 0.04.
        CapsuleCollider col = _objBody.GetComponent<Collider>() as CapsuleCollider;
        Vector3 _v3MovedPosition = delta * (Hit.distance + col.radius*2);

        // A drag that is not on the body leaves the character in place and resets the move state.
        if (Hit.collider.transform == _objBody.transform)
            Movement(_v3MovedPosition);
        else
            emMoveState = CharacterMoveState.None;
    }

    public override void OnControllerPress(bool isPress)
    {
        IsPress = isPress;
        // A press records the time; a release resets the move state to None.
        if (isPress)
            _fRudTime = Time.time;
        else
            emMoveState = CharacterMoveState.None;
    }

    public override void OnControllerUpdate()
    {
        Update_Rotation();
        Update_AnimationState();
    }

    public override void OnControllerUpdateReturn()
    {
        // GetInViewportDelta returns zero while the body is inside the viewport, so this only
        // moves an off-screen character.
        Movement(GetInViewportDelta());
    }

    void Update_Rotation()
    {
        if (SnapshotCamera != null)
        {
            // Aims from the camera toward the character. Zeroing x on landscape devices, or y on
            // portrait ones, keeps the turn in a single plane.
            Vector3 target = position - SnapshotCamera.transform.position;
            if (CUtil.IsLandscapeDevice())
                target.x = 0;
            else if (CUtil.IsPortraitDevice())
                target.y = 0;

            // Turns by at most 3 × smoothDeltaTime radians per call without changing vector
            // length, then builds the rotation with world up.
            Vector3 direction = Vector3.RotateTowards(forward, target, Time.smoothDeltaTime * 3f, 0.0f);
            localRotation = Quaternion.LookRotation(direction, Vector3.up);

            // Blends by 5 × smoothDeltaTime of the remaining angle each call, so the rotation
            // object settles gradually instead of snapping.
            if (_objCharacterRotate != null)
                _objCharacterRotate.transform.localRotation = Quaternion.Slerp(_objCharacterRotate.transform.localRotation, COrientationManager.GetRotation(), Time.smoothDeltaTime * 5f);
        }
    }

    void Update_AnimationState()
    {
        // The hook fires once per change of state; staying in the same state does nothing.
        if (_prevAnimatorState.nameHash != CurrentAnimatorState.nameHash)
        {
            _prevAnimatorState = CurrentAnimatorState;
            OnChangeAniamtionState();
        }
    }

    void Movement(Vector3 delta)
    {
        // Z is dropped, so neither dragging nor returning ever changes depth.
        position += CUtil.GetVector3(delta.x, delta.y,0);
    }

    /// <summary>
    /// x and y are checked separately. Each axis outside 0 to 1 gets a step of 2 × smoothDeltaTime
    /// toward the inside, about 0.033 world units per frame at 60 fps; an axis inside the range
    /// gets 0.
    /// </summary>
    Vector3 GetInViewportDelta()
    {
        float _v3X = 0f;
        float _v3Y = 0f;

        if (GetViewportLimitWidth() == ViewPortLimit.Right)
            _v3X = -(Time.smoothDeltaTime * _fInViewportSpeed);
        else if (GetViewportLimitWidth() == ViewPortLimit.Left)
            _v3X = Time.smoothDeltaTime * _fInViewportSpeed;
        if (GetViewportLimitHeigt() == ViewPortLimit.Top)
            _v3Y = -(Time.smoothDeltaTime * _fInViewportSpeed);
        else if (GetViewportLimitHeigt() == ViewPortLimit.Bottom)
            _v3Y = Time.smoothDeltaTime * _fInViewportSpeed;

        return CUtil.GetVector3(_v3X, _v3Y,0f);
    }

    ViewPortLimit GetViewportLimitWidth()
    {
        Vector3 screenPoint = SnapshotCamera.WorldToViewportPoint(_objBody.transform.position);
        if (screenPoint.x < 0)
            return ViewPortLimit.Left;
        if (screenPoint.x > 1)
            return ViewPortLimit.Right;
        return ViewPortLimit.None;
    }

    ViewPortLimit GetViewportLimitHeigt()
    {
        Vector3 screenPoint = SnapshotCamera.WorldToViewportPoint(_objBody.transform.position);
        if (screenPoint.y > 1)
            return ViewPortLimit.Top;
        if (screenPoint.y < 0)
            return ViewPortLimit.Bottom;
        return ViewPortLimit.None;
    }

    #endregion

    #region Animation Control
    /// <summary>
    /// Sets an animator bool, then after 0.1 s sets it to false whatever value was passed; it has
    /// to be run through StartCoroutine to take effect.
    /// </summary>
    public IEnumerator CorAnimation(string name, bool value)
    {
        _anim.SetBool(name, value);
        yield return new WaitForSeconds(0.1f);
        _anim.SetBool(name, false);
    }

    /// <summary>
    /// The integer version of the pulse above: after 0.1 s the parameter is reset to 0.
    /// </summary>
    public IEnumerator CorAnimation(string name, int value)
    {
        _anim.SetInteger(name, value);
        yield return new WaitForSeconds(0.1f);
        _anim.SetInteger(name, 0);
    }

    /// <summary>
    /// 애니메이션 상태머신에 의한 애니메이션 재개
    /// </summary>
    public void StartAnimation()
    {

        if (_anim == null)
            return;

        _anim.enabled = true;
    }

    /// <summary>
    /// 애니메이션 상태머신에 의한 애니메이션 상황 종료
    /// </summary>
    public void StopAnimation()
    {
        if (_anim == null)
            return;

        _anim.enabled = false;
    }
    #endregion
}
