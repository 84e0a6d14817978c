// Stand-in for Unity 5 (engine): Input, Touch, TouchPhase, KeyCode, DeviceOrientation, called members only.
// There is no device here: the host or a test drives the state through Input.SimulateMouse and Input.SimulateKey.
// A change made between frames (or during one) is seen from the next frame on, as Unity samples input at the
// start of a frame; the pressed mouse button also shows as touch 0, as on a phone.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public enum DeviceOrientation
	{
		Unknown = 0,
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		LandscapeRight = 4,
		FaceUp = 5,
		FaceDown = 6
	}

	public enum KeyCode
	{
		None = 0,
		Space = 32,
		B = 98,
		Keypad1 = 257,
		Keypad2 = 258,
		Keypad3 = 259,
		Keypad4 = 260,
		Keypad8 = 264,
		Keypad9 = 265,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Home = 278,
		Escape = 27
	}

	public struct Touch
	{
		internal int m_nFingerId;
		internal Vector2 m_vPosition;
		internal Vector2 m_vDeltaPosition;
		internal TouchPhase m_Phase;

		public int fingerId
		{
			get { return m_nFingerId; }
		}

		public Vector2 position
		{
			get { return m_vPosition; }
		}

		public Vector2 deltaPosition
		{
			get { return m_vDeltaPosition; }
		}

		public TouchPhase phase
		{
			get { return m_Phase; }
		}
	}

	public static class Input
	{
		// A pressed/released state and the frame from which it holds.
		private struct ButtonState
		{
			public bool bDown;
			public int nFrame;
		}

		private static ButtonState s_Mouse;
		private static readonly Dictionary<KeyCode, ButtonState> s_dicKeys = new Dictionary<KeyCode, ButtonState>();
		private static Vector3 s_vMousePos = Vector3.zero;
		private static Vector3 s_vPrevMousePos = Vector3.zero;
		private static int s_nMoveFrame = -1;
		private static bool s_bMultiTouch = true;
		// A touch the host holds for the length of one call (a tapped handler that reads the finger).
		private static Touch? s_HeldTouch = null;

		private static int NextFrame
		{
			get { return Time.frameCount + 1; }
		}

		// A new run: the frame count starts again, so no key or button may keep the frame it changed on.
		internal static void Reset()
		{
			s_Mouse = new ButtonState();
			s_dicKeys.Clear();
			s_vMousePos = s_vPrevMousePos = Vector3.zero;
			s_nMoveFrame = -1;
			s_HeldTouch = null;
		}

		// Puts the pointer at pos (screen pixels) with the left button (touch 0) down or up.
		public static void SimulateMouse(Vector3 pos, bool down)
		{
			if (pos != s_vMousePos)
			{
				s_vPrevMousePos = s_vMousePos;
				s_vMousePos = pos;
				s_nMoveFrame = NextFrame;
			}
			if (down != IsHeld(s_Mouse))
			{
				s_Mouse.bDown = down;
				s_Mouse.nFrame = NextFrame;
			}
		}

		// The host's tap: while a handler it calls runs, touch 0 is at pos in that phase (null: none).
		public static void HoldTouch(Vector3? pos, TouchPhase phase)
		{
			s_HeldTouch = null;
			if (pos.HasValue)
			{
				Touch touch = new Touch();
				touch.m_vPosition = new Vector2(pos.Value.x, pos.Value.y);
				touch.m_Phase = phase;
				s_HeldTouch = touch;
			}
		}

		public static void SimulateKey(KeyCode key, bool down)
		{
			ButtonState state;
			s_dicKeys.TryGetValue(key, out state);
			if (down == IsHeld(state))
				return;
			state.bDown = down;
			state.nFrame = NextFrame;
			s_dicKeys[key] = state;
		}

		private static bool IsHeld(ButtonState state)
		{
			return Time.frameCount >= state.nFrame ? state.bDown : !state.bDown;
		}

		private static bool WentDown(ButtonState state)
		{
			return state.bDown && Time.frameCount == state.nFrame;
		}

		private static bool WentUp(ButtonState state)
		{
			return !state.bDown && Time.frameCount == state.nFrame;
		}

		public static Vector3 mousePosition
		{
			get
			{
				if (s_HeldTouch.HasValue)
					return new Vector3(s_HeldTouch.Value.m_vPosition.x, s_HeldTouch.Value.m_vPosition.y, 0f);
				return Time.frameCount >= s_nMoveFrame ? s_vMousePos : s_vPrevMousePos;
			}
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && IsHeld(s_Mouse);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && WentDown(s_Mouse);
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && WentUp(s_Mouse);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			ButtonState state;
			return s_dicKeys.TryGetValue(key, out state) && WentDown(state);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			ButtonState state;
			return s_dicKeys.TryGetValue(key, out state) && WentUp(state);
		}

		// No axes are driven here.
		public static float GetAxis(string axisName)
		{
			return 0f;
		}

		public static bool multiTouchEnabled
		{
			get { return s_bMultiTouch; }
			set { s_bMultiTouch = value; }
		}

		public static DeviceOrientation deviceOrientation
		{
			get { return DeviceOrientation.Portrait; }
		}

		// Touch 0 while the button is held, and on the frame it is released (Ended).
		public static int touchCount
		{
			get { return s_HeldTouch.HasValue || IsHeld(s_Mouse) || WentUp(s_Mouse) ? 1 : 0; }
		}

		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= touchCount)
				throw new ArgumentException("Index out of bounds.");
			if (s_HeldTouch.HasValue)
				return s_HeldTouch.Value;
			Touch touch = new Touch();
			touch.m_nFingerId = 0;
			Vector3 vPos = mousePosition;
			touch.m_vPosition = new Vector2(vPos.x, vPos.y);
			bool bMoved = Time.frameCount == s_nMoveFrame;
			if (bMoved)
				touch.m_vDeltaPosition = new Vector2(s_vMousePos.x - s_vPrevMousePos.x, s_vMousePos.y - s_vPrevMousePos.y);
			if (WentDown(s_Mouse))
				touch.m_Phase = TouchPhase.Began;
			else if (WentUp(s_Mouse))
				touch.m_Phase = TouchPhase.Ended;
			else
				touch.m_Phase = bMoved ? TouchPhase.Moved : TouchPhase.Stationary;
			return touch;
		}

		public static Touch[] touches
		{
			get
			{
				Touch[] arr = new Touch[touchCount];
				for (int i = 0; i < arr.Length; i++)
					arr[i] = GetTouch(i);
				return arr;
			}
		}
	}
}
