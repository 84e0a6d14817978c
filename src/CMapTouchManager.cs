/*
 * Pans a map view by dragging one finger and keeps it gliding with inertia after the finger lifts.
 * Each frame, the touch is converted from screen space to world space and then into this object's
 * local space. Moves inside the box collider's bounds shift the camera through CMapManager by the
 * local delta since the last move. On release, a glide strength is worked out from the last drag
 * step, scaled by the camera size. Bookkeeping fields carry state across frames, and a UI raycast
 * at touch start can block the drag, release and glide.
 */
using UnityEngine;
using System.Collections;

public class CMapTouchManager : MonoBehaviour
{
	//터치필드 박스 콜라이더
	private BoxCollider m_BoxCollider;

	//터치를 시작한 위치
	private Vector3 m_vec3StartPos;

	//터치를 움직이는 위치
	private Vector3 m_vec3MovePos;

	//터치를 움직이기 전 위치
	private Vector3 m_vec3PreMovePos;

	//터치를 움직이기 전 마지막 위치
	private Vector3 m_vec3PreEndPos;

	//터치를 끝낸 위치
	private Vector3 m_vec3EndPos;

	//움직일 방향
	private Vector3 m_vec3PowerPos;

	//움직일 방향에 따른 길이
	private Vector3 m_vec3UnitPowerPos;

	//터치해서 움직인 힘
	private float m_fMovePower;

	//카메라
	private UICamera camNMap;		// 넷맵 카메라
	public UICamera camNUI;			// UI 카메라

	//확대~축소 배율
	private float m_fScaleTouchLength;
	
	//관성으로 움직일지에 대한 bool
	private bool m_bSomeMoveCamera;

	//터치 스케일에 대한 bool
	private bool m_bTouchScale;

	// 맵터치하는 상태에서는 이펙트 사운드 정지
	private bool		_bStopMapEffectSound = false;

	// 맵터치 상태/ 이전 상태 저장
	private TouchPhase	_touOldPhase;

	// 마우스 휠 스크롤에 의한 움직임
	private bool	_bMoveWheel = false;

	int m_nTouchID = -1;
	int[] m_nFingerTouchID = new int[2];
	bool bTouchAble = true;

	private RaycastHit[] hitUI;
	private string strTmpLayer;

	void Awake()
	{
		m_BoxCollider = GetComponent<BoxCollider>();
		// Finds the camera that renders this object's layer; Update later converts touch points
		// with that camera's Camera component.
		camNMap = NGUITools.FindCameraForLayer(gameObject.layer).GetComponent<UICamera>();
	}

	public void Init_MoveTouch()
	{
		m_fMovePower = 0.0f;
		m_bSomeMoveCamera = false;
	}

	void Init_CameraScale()
	{
		m_bTouchScale = false;
		m_fMovePower = 0.0f;
		m_bSomeMoveCamera = false;
	}

	void Update()
	{
		// Nothing runs until the map exists, and no glide state is cleared in that case.
		if (!SingletonNotCreate<CMapManager>.Instance.ISCreateMap)
			return;
	
		if (!camNMap.enabled)
		{
			m_bSomeMoveCamera = false;
			m_fMovePower = 0.0f;
			return;
		}

		// When the map camera's event mask equals this fixed value, any glide is cancelled and
		// touches are ignored.
		if(((int)camNMap.eventReceiverMask) == 262144)
		{
			m_bSomeMoveCamera = false;
			m_fMovePower = 0.0f;
			return;
		}

		Touch[] touches = Input.touches;
		Bounds bo = m_BoxCollider.bounds;

		// Clears the scale flag only once every finger has lifted.
		if (Input.touchCount == 0 && m_bTouchScale)
		{
			m_bTouchScale = false;
		}

		if (Input.touchCount == 1)
		{
			Vector2 tempTouchPos = touches[0].position;

			Vector3 topRight = new Vector3(tempTouchPos.x, tempTouchPos.y, 0);
			Camera cam = NGUITools.FindCameraForLayer(gameObject.layer);
			topRight = cam.ScreenToWorldPoint(topRight);

			// Local coordinates are relative to this object, so the stored positions and deltas
			// are in the same space that Set_UiCameraMoveLocal receives.
			Vector3 RitopRight = transform.InverseTransformPoint(topRight);
			TouchPhase phase = Input.touches[0].phase;

			// 터치 시작
			if (phase == TouchPhase.Began)
			{
				// The UI check runs only at touch start, so its result holds for the whole
				// gesture.
				CheckTouchAble();
				_touOldPhase = TouchPhase.Began;
				// Reset here so that the first Moved frame of each touch stops the effect sound
				// exactly once.
				_bStopMapEffectSound = false;

				if(m_bTouchScale)
				{
					m_fMovePower = 0.0f;
					m_bSomeMoveCamera = false;
					return;
				}

				// Every touch sets a new start point. Only touches that start inside the touch
				// field close the button and stop the glide.
				m_vec3StartPos = RitopRight;
				m_vec3PreMovePos = m_vec3StartPos;
				if (bo.Contains(topRight))
				{
					if((null != SingletonNotCreate<CMapUIManager>.Instance))
						SingletonNotCreate<CMapUIManager>.Instance.Close_GoogleButton();

					m_bSomeMoveCamera = false;
					m_fMovePower = 0.0f;
				}

			}
			// 터치 이동 중일 때
			else if (phase == TouchPhase.Moved)
			{
				if (!bTouchAble)
				{
					return;
				}

				_touOldPhase = TouchPhase.Moved;

				if (_bStopMapEffectSound == false)
				{
					// 맵 이펙트 사운드 정지
					CMapSoundManager.instance.StopMapEffectSound ();
					_bStopMapEffectSound = true;
				}

				if (m_bTouchScale)
				{
					m_fMovePower = 0.0f;
					m_bSomeMoveCamera = false;
					return;
				}

				// Points outside the bounds are skipped without updating the previous position, so
				// the next move inside jumps from the last point that was inside.
				if (bo.Contains(topRight))
				{
					m_vec3MovePos = RitopRight;
					Vector3 temp = m_vec3MovePos - m_vec3PreMovePos;
					if (!m_bTouchScale)
					{
						SingletonNotCreate<CMapManager>.Instance.Set_UiCameraMoveLocal(temp, gameObject);
						m_vec3PreEndPos = m_vec3PreMovePos;
						m_vec3PreMovePos = m_vec3MovePos;
					}
				}
			}
			// 터치 종료 시
			else if (phase == TouchPhase.Ended)
			{
				if (!bTouchAble)
				{
					return;
				}

				m_vec3EndPos = RitopRight;

				// 터치 끝나면 이펙트 음 원상태로 돌림
				if (_touOldPhase == TouchPhase.Moved)
					Invoke ("ChangeMapEffectSound", 0.5f);

				m_vec3PowerPos = m_vec3EndPos - m_vec3StartPos;
				m_vec3UnitPowerPos = m_vec3PowerPos.normalized;
				m_fMovePower = m_vec3PowerPos.magnitude;
				
				m_fMovePower *= SingletonNotCreate<CMapManager>.Instance.Get_NowCameraSize();

				// The strength is replaced by the longer axis of the last step alone. For a step
				// of (3, -8), Y wins, giving 8 × camera size. Ties use Y. The direction still
				// comes from the whole drag.
				Vector3 tempEndPos = m_vec3EndPos - m_vec3PreEndPos;
				Vector3 tempX = new Vector3(tempEndPos.x, 0, 0);
				Vector3 tempY = new Vector3(0, tempEndPos.y, 0);
				float intXLength = tempX.magnitude;
				float intYLength = tempY.magnitude;
				if (intXLength > intYLength)
				{
					m_fMovePower = intXLength * SingletonNotCreate<CMapManager>.Instance.Get_NowCameraSize();
				}
				else if (intXLength < intYLength)
				{
					m_fMovePower = intYLength * SingletonNotCreate<CMapManager>.Instance.Get_NowCameraSize();
				}
				else
				{
					m_fMovePower = intYLength * SingletonNotCreate<CMapManager>.Instance.Get_NowCameraSize();
				}

				// Distance from the start to the last move inside the bounds. Only drags longer
				// than 15 units glide, and they start at half strength.
				Vector3 tempMovePos = m_vec3PreMovePos - m_vec3StartPos;
				float maxLength = tempMovePos.magnitude;
				if (!m_bTouchScale)
				{
					if (maxLength > 15.0f)
					{
						m_fMovePower = m_fMovePower / 2;
						m_bSomeMoveCamera = true;
					}
					else
					{
						m_bSomeMoveCamera = false;
					}
				}
				else
				{
					m_bTouchScale = false;
				}
			}
		}

		if (!bTouchAble)
		{
			return;
		}

		if (m_bTouchScale)
			return;

		if (m_bSomeMoveCamera)
		{
			// Each frame keeps 80% and then caps the result at 110. From 200, the values run 110,
			// 88, 70.4, and so on, and the glide stops once they drop below 4.
			m_fMovePower = m_fMovePower - (m_fMovePower * 0.2f);

			if (m_fMovePower > 110.0f)
				m_fMovePower = 110.0f;

			if (m_fMovePower < 4)
				m_bSomeMoveCamera = false;
			else
			{
				Vector3 tempVec3PowerPos = m_vec3UnitPowerPos * m_fMovePower;

				// 배틀팝업 출력시 정지
				if( SingletonNotCreate<CMainSceneManager>.Instance.Check_ActivePopup())
				     return;

				SingletonNotCreate<CMapManager>.Instance.Set_UiCameraMoveLocal(tempVec3PowerPos, gameObject);
			}
		}
	}

	void ChangeMapEffectSound()
	{
		SingletonNotCreate<CMapManager>.Instance.ChangeMapEffectSound ();
	}

	void OnPress(bool IsDown) {
	}
		

	// 터치 가능한 UI를 터치했는지 확인
	void CheckTouchAble()
	{
		bTouchAble = true;

		int layermask;

		int layermask20 = 1 << LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerStrUGUILayer);
		layermask = layermask20;

		Vector3 o = Input.touches[0].position;
		// The ray is cast from the touch position.
		hitUI = Physics.RaycastAll(camNUI.GetComponent<Camera>().ScreenPointToRay(o), 10000f, layermask);

		if (hitUI.Length > 0)
		{
            strTmpLayer = LayerMask.LayerToName(hitUI[0].transform.gameObject.layer);
			bTouchAble = false;
		}
		else
		{
            bTouchAble = true;
		}
	}

	IEnumerator ReleaseCheck2()
	{
		// Waits one frame, then resets both stored finger IDs unless some current touch matches
		// the stored ID at the same index.
		yield return null;
		Touch[] touches = Input.touches;
		int ntouchCount = touches.Length;
		for (int i = 0; i < ntouchCount; i++)
			if (touches[i].fingerId == m_nFingerTouchID[i])
				yield break;

		// Release
		m_nFingerTouchID[0] = -1;
		m_nFingerTouchID[1] = -1;
	}

	IEnumerator ReleaseCheck()
	{
		// Waits one frame, then clears the tracked ID if no current touch has that fingerId.
		yield return null;

		// touch가 release된 상태?
		Touch[] touches = Input.touches;
		int ntouchCount = touches.Length;
		for (int i = 0; i < ntouchCount; i++)
			if (touches[i].fingerId == m_nTouchID)
				yield break;

		// Release
		m_nTouchID = -1;
	}
}
