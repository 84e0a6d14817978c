/*
 * Drives a falling piece that starts at a fixed point and descends in fixed 0.016 s sub-steps. At
 * every sub-step it asks CInBlockManager to turn blocks under its six probe points into CorGOOD.
 * SetRunDown starts the Process coroutine, which also applies first-touch drags as horizontal
 * moves. The object deactivates itself once it reaches y -2.16 or below.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CInBlockOneTon : MonoBehaviour
{
    enum emINFO
    {
        MAX_BOUNDARY = 6,
    }
    //중간에서 멈춰버리는 경우가 있다.
    //그래서 프레임 시간을 고정값으로 맞춤
    private float m_FixFrameTime = 0.016f;
    public float m_fSpeed;
    private float m_fTimer;
    private Vector3 m_vecMod;
    public Vector3 m_vecNew;
    private Coroutine m_CurrentCoroutine;
    private Vector2[] m_Boundary;

    /// <summary>
    /// Resets position and speed, stops any running Process and starts a new one, so a second call
    /// restarts the fall.
    /// </summary>
    public void SetRunDown()
    {
        m_vecNew.Set(2.52f, 14.400001f, 0);
        m_fSpeed = 6;

        transform.position = m_vecNew;
        if (m_CurrentCoroutine != null)
            StopCoroutine(m_CurrentCoroutine);
        m_CurrentCoroutine = StartCoroutine(Process());
    }

    /// <summary>
    /// Fills the six probe points at x-0.72, x and x+0.72, on the row at pos.y and on the row 0.72
    /// below.
    /// </summary>
    private void SetBoundary(Vector3 pos)
    {
        m_Boundary[0].Set(pos.x + 0.72f, pos.y - 0.72f);
        m_Boundary[1].Set(pos.x, pos.y - 0.72f);
        m_Boundary[2].Set(pos.x - 0.72f, pos.y - 0.72f);
        m_Boundary[3].Set(pos.x - 0.72f, pos.y);
        m_Boundary[4].Set(pos.x, pos.y);
        m_Boundary[5].Set(pos.x + 0.72f, pos.y);
    }

    void Awake()
    {
        m_vecMod = new Vector3();
        m_vecNew = new Vector3();
        m_Boundary = new Vector2[(int)emINFO.MAX_BOUNDARY];
    }

    /// <summary>
    /// Each call moves at most one fixed step; at speed 6 a full step lowers the piece by 0.096.
    /// </summary>
    private void FrameMove(float passedTime)
    {
        if(passedTime >= m_FixFrameTime)
        {
            passedTime = m_FixFrameTime;
        }

        m_vecMod.Set(0, -passedTime * m_fSpeed, 0);
        m_vecNew = m_vecMod + m_vecNew;

        //충돌체크 영역
        SetBoundary(m_vecNew);
        CInBlockManager.Instance.ForceNextPangIsCollision(m_Boundary);

    }

    private IEnumerator Process()
    {
        m_vecNew = transform.position;
        yield return null;

        // Each frame's deltaTime is split into fixed steps plus a remainder, so every probe
        // position is tested: 0.04 s runs 0.016, 0.016 and 0.008, moving 0.24 down at speed 6. The
        // inner loop always runs once, even with deltaTime 0.
        while (m_vecNew.y > -2.16f)
        {
            float passedTime = Time.deltaTime;
            int i = 0;
            while (true)
            {
                FrameMove(passedTime);

                passedTime -= m_FixFrameTime;
                if (passedTime <= 0)
                    break;
                ++i;
            }

            TouchEventProcess();
            transform.position = m_vecNew;
            yield return null;
        }

        yield return null;
        m_CurrentCoroutine = null;
        gameObject.SetActive(false);
    }

    #region TouchEvent
    private Vector3 m_CurrentScreenPoint;
    private Vector3 m_TouchDown;
    private Vector3 m_OneTonPosOrig;
    private Vector3 m_DragLength;
    private Vector3 m_TempPos;
    private bool m_bIsTouchDown = false;

    private Vector3 GetTouchPosition()
    {
        m_CurrentScreenPoint.Set(Input.mousePosition.x, Input.mousePosition.y, 0);
        return Camera.main.ScreenToWorldPoint(m_CurrentScreenPoint);
    }

    void EventMouseDown()
    {
        m_TouchDown = GetTouchPosition();
        m_OneTonPosOrig = transform.position;
    }

    /// <summary>
    /// The drag is measured from the touch-down point and added to the x held at touch-down. The
    /// whole move is dropped if any probe point leaves 0 to 5.04, which keeps the centre between
    /// 0.72 and 4.32.
    /// </summary>
    void EventMouseDrag()
    {
        //드래그한 길이
        m_DragLength = GetTouchPosition() - m_TouchDown;
        m_TempPos = m_vecNew;
        m_TempPos.x = m_OneTonPosOrig.x + m_DragLength.x;

        SetBoundary(m_TempPos);
        for (int i = 0; i < m_Boundary.Length; ++i)
        {
            if (m_Boundary[i].x < 0)
                return;
            if (m_Boundary[i].x > 5.04f)
                return;
        }

        m_vecNew = m_TempPos;
    }

    /// <summary>
    /// Only the first touch is read: Began records the start points and Moved applies a drag, while
    /// other phases do nothing.
    /// </summary>
    private void TouchEventProcess()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                EventMouseDown();
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                EventMouseDrag();
            }
        }
    }
    #endregion
}
