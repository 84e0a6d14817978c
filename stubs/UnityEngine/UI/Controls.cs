// Stand-in for Unity 5 UI (UnityEngine.UI): Selectable, Button, Slider, Scrollbar, ScrollRect, CanvasScaler,
// VerticalLayoutGroup, called members only. No input reaches them by itself; values read back as set.
using System;

namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
		public enum Transition
		{
			None,
			ColorTint,
			SpriteSwap,
			Animation
		}

		[SerializeField]
		private Transition m_Transition = Transition.ColorTint;

		public Transition transition
		{
			get { return m_Transition; }
			set { m_Transition = value; }
		}
	}

	public class Button : Selectable
	{
	}

	public class Slider : Selectable
	{
		[SerializeField]
		private RectTransform m_FillRect;
		[SerializeField]
		private float m_fMinValue = 0f;
		[SerializeField]
		private float m_fMaxValue = 1f;
		[SerializeField]
		private float m_fValue = 0f;

		public RectTransform fillRect
		{
			get { return m_FillRect; }
			set { m_FillRect = value; }
		}

		// Clamped to [minValue, maxValue].
		public float value
		{
			get { return m_fValue; }
			// Unity's Slider also updates its fill graphic and raises onValueChanged when the
			// value changes. This stub only stores the clamped number.
			set { m_fValue = Mathf.Clamp(value, m_fMinValue, m_fMaxValue); }
		}
	}

	public class Scrollbar : Selectable
	{
		[SerializeField]
		private float m_fValue = 0f;

		public float value
		{
			get { return m_fValue; }
			set { m_fValue = Mathf.Clamp01(value); }
		}
	}

	public class ScrollRect : MonoBehaviour
	{
	}

	public class CanvasScaler : MonoBehaviour
	{
		[SerializeField]
		private float m_fMatchWidthOrHeight = 0f;

		public float matchWidthOrHeight
		{
			get { return m_fMatchWidthOrHeight; }
			set { m_fMatchWidthOrHeight = value; }
		}
	}

	public abstract class LayoutGroup : MonoBehaviour
	{
		[SerializeField]
		protected TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;

		public TextAnchor childAlignment
		{
			get { return m_ChildAlignment; }
			set { m_ChildAlignment = value; }
		}
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		public float spacing;
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}
}
