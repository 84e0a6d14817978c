// Stand-in for Unity 5 (engine): UnityEngine.Bounds (axis-aligned box), called members only.
using System;

namespace UnityEngine
{
	public struct Bounds
	{
		private Vector3 m_Center;
		private Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			m_Center = center;
			m_Extents = size * 0.5f;
		}

		public Vector3 size { get { return m_Extents * 2f; } set { m_Extents = value * 0.5f; } }
		public Vector3 min { get { return m_Center - m_Extents; } }
		public Vector3 max { get { return m_Center + m_Extents; } }

		public bool Contains(Vector3 point)
		{
			Vector3 vMin = min;
			Vector3 vMax = max;
			return point.x >= vMin.x && point.x <= vMax.x && point.y >= vMin.y && point.y <= vMax.y && point.z >= vMin.z && point.z <= vMax.z;
		}

		public override string ToString()
		{
			return string.Format("Center: {0}, Extents: {1}", m_Center, m_Extents);
		}
	}
}
