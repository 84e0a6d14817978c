// Stand-in for Unity 5 (engine): immediate-mode GUI (GUI, GUILayout, GUILayoutOption, GUIStyle, GUISkin),
// Gizmos and TextAnchor, called members only. Nothing is drawn; the host presses a button by its label
// (EngineHost.PressGuiButton: the button with that text, or its k-th, returns true once in the next OnGUI pass).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter = 1,
		UpperRight = 2,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5,
		LowerLeft = 6,
		LowerCenter = 7,
		LowerRight = 8
	}

	public sealed class GUIStyle
	{
		public TextAnchor alignment = TextAnchor.UpperLeft;
	}

	public sealed class GUISkin : ScriptableObject
	{
		private GUIStyle m_Box = new GUIStyle();

		public GUIStyle box
		{
			get { return m_Box; }
			set { m_Box = value ?? new GUIStyle(); }
		}
	}

	public sealed class GUILayoutOption
	{
	}

	public class GUI
	{
		private static GUISkin s_Skin;
		private static Color s_Color = Color.white;

		public static GUISkin skin
		{
			get
			{
				if (s_Skin == null)
					s_Skin = ScriptableObject.CreateInstance<GUISkin>();
				return s_Skin;
			}
			set { s_Skin = value; }
		}

		public static Color color
		{
			get { return s_Color; }
			set { s_Color = value; }
		}

		// The label the host presses in the next OnGUI pass (null once pressed), which of the buttons of that
		// label (0 the first), and the buttons the last pass drew.
		internal static string s_strPressed;
		internal static int s_nPressedAt;
		internal static List<string> s_listDrawn = new List<string>();

		internal static bool Pressed(string text)
		{
			s_listDrawn.Add(text);
			if (s_strPressed == null || text != s_strPressed || s_nPressedAt-- > 0)
				return false;
			s_strPressed = null;
			return true;
		}

		public static bool Button(Rect position, string text)
		{
			return Pressed(text);
		}
	}

	public class GUILayout
	{
		public static void BeginHorizontal(params GUILayoutOption[] options)
		{
		}

		public static void EndHorizontal()
		{
		}

		public static void BeginVertical(params GUILayoutOption[] options)
		{
		}

		public static void EndVertical()
		{
		}

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			return scrollPosition;
		}

		public static void EndScrollView()
		{
		}

		public static void Box(string text, params GUILayoutOption[] options)
		{
		}

		public static void Space(float pixels)
		{
		}

		public static void Label(string text, params GUILayoutOption[] options)
		{
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			return GUI.Pressed(text);
		}

		public static GUILayoutOption Width(float width)
		{
			return new GUILayoutOption();
		}

		public static GUILayoutOption Height(float height)
		{
			return new GUILayoutOption();
		}
	}

	public sealed class Gizmos
	{
		private static Color s_Color = Color.white;

		public static Color color
		{
			get { return s_Color; }
			set { s_Color = value; }
		}

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}
	}
}
