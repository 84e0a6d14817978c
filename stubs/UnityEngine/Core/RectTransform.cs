// Stand-in for Unity 5 (engine): UnityEngine.RectTransform, called members only. The anchors are
// taken to meet at the parent's pivot, so anchoredPosition is the local x and y.
using System;

namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		internal Vector2 m_sizeDelta = new Vector2(100f, 100f);

		internal RectTransform()
		{
		}

		public Vector2 anchoredPosition
		{
			get { return new Vector2(m_localPosition.x, m_localPosition.y); }
			set { m_localPosition = new Vector3(value.x, value.y, m_localPosition.z); }
		}

		public Vector2 sizeDelta
		{
			get { return m_sizeDelta; }
			set { m_sizeDelta = value; }
		}
	}
}
