// Stand-in for Unity 5 (engine): Collider, BoxCollider, CapsuleCollider, Collider2D, BoxCollider2D, Rigidbody2D,
// called members only. Colliders keep their shape; Physics/Physics2D query them (no simulation runs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		// Every collider made, for the queries of Physics (pruned of destroyed ones as they are met).
		internal static readonly List<Collider> s_listAll = new List<Collider>();

		[SerializeField]
		private bool m_bEnabled = true;

		public Collider()
		{
			s_listAll.Add(this);
		}

		public bool enabled
		{
			get { return m_bEnabled; }
			set { m_bEnabled = value; }
		}

		// World axis-aligned box around the collider.
		public Bounds bounds
		{
			get
			{
				// This box is computed even for a disabled collider or an inactive object, while
				// Unity returns an empty box for those.
				Vector3 vMin, vMax;
				GetWorldBox(out vMin, out vMax);
				return new Bounds((vMin + vMax) * 0.5f, vMax - vMin);
			}
		}

		internal virtual void GetWorldBox(out Vector3 vMin, out Vector3 vMax)
		{
			vMin = transform.position;
			vMax = vMin;
		}

		// Axis-aligned box of a local box (centre, size) carried to world space by the transform.
		internal void LocalBoxToWorld(Vector3 vCenter, Vector3 vSize, out Vector3 vMin, out Vector3 vMax)
		{
			Transform tr = transform;
			Vector3 vHalf = vSize * 0.5f;
			vMin = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
			vMax = new Vector3(float.NegativeInfinity, float.NegativeInfinity, float.NegativeInfinity);
			for (int i = 0; i < 8; i++)
			{
				Vector3 vCorner = new Vector3(vCenter.x + ((i & 1) == 0 ? -vHalf.x : vHalf.x),
					vCenter.y + ((i & 2) == 0 ? -vHalf.y : vHalf.y),
					vCenter.z + ((i & 4) == 0 ? -vHalf.z : vHalf.z));
				Vector3 vWorld = tr.TransformPoint(vCorner);
				vMin = new Vector3(Mathf.Min(vMin.x, vWorld.x), Mathf.Min(vMin.y, vWorld.y), Mathf.Min(vMin.z, vWorld.z));
				vMax = new Vector3(Mathf.Max(vMax.x, vWorld.x), Mathf.Max(vMax.y, vWorld.y), Mathf.Max(vMax.z, vWorld.z));
			}
		}

		internal bool IsQueryable
		{
			get { return this != null && m_bEnabled && !ReferenceEquals(gameObject, null) && gameObject.activeInHierarchy; }
		}

		internal override void OnEngineDestroyed()
		{
			base.OnEngineDestroyed();
			s_listAll.Remove(this);
		}
	}

	public class BoxCollider : Collider
	{
		[SerializeField]
		private Vector3 m_vCenter = Vector3.zero;
		[SerializeField]
		private Vector3 m_vSize = Vector3.one;

		public Vector3 center
		{
			get { return m_vCenter; }
			set { m_vCenter = value; }
		}

		public Vector3 size
		{
			get { return m_vSize; }
			set { m_vSize = value; }
		}

		internal override void GetWorldBox(out Vector3 vMin, out Vector3 vMax)
		{
			LocalBoxToWorld(m_vCenter, m_vSize, out vMin, out vMax);
		}
	}

	public class CapsuleCollider : Collider
	{
		[SerializeField]
		private Vector3 m_vCenter = Vector3.zero;
		[SerializeField]
		private float m_fRadius = 0.5f;
		[SerializeField]
		private float m_fHeight = 2f;
		[SerializeField]
		private int m_nDirection = 1;

		public float radius
		{
			get { return m_fRadius; }
			set { m_fRadius = value; }
		}

		public float height
		{
			get { return m_fHeight; }
			set { m_fHeight = value; }
		}

		internal override void GetWorldBox(out Vector3 vMin, out Vector3 vMax)
		{
			float fD = m_fRadius * 2f;
			float fL = Mathf.Max(m_fHeight, fD);
			Vector3 vSize = new Vector3(m_nDirection == 0 ? fL : fD, m_nDirection == 1 ? fL : fD, m_nDirection == 2 ? fL : fD);
			LocalBoxToWorld(m_vCenter, vSize, out vMin, out vMax);
		}
	}

	public class Collider2D : Behaviour
	{
		internal static readonly List<Collider2D> s_listAll = new List<Collider2D>();

		[SerializeField]
		private Vector2 m_vOffset = Vector2.zero;

		public Collider2D()
		{
			s_listAll.Add(this);
		}

		public Vector2 offset
		{
			get { return m_vOffset; }
			set { m_vOffset = value; }
		}

		// World rectangle around the shape (x and y only, as 2D physics sees it).
		internal virtual void GetWorldBox(out Vector2 vMin, out Vector2 vMax)
		{
			Vector3 vPos = transform.TransformPoint(new Vector3(m_vOffset.x, m_vOffset.y, 0f));
			vMin = new Vector2(vPos.x, vPos.y);
			vMax = vMin;
		}

		internal void LocalRectToWorld(Vector2 vCenter, Vector2 vSize, out Vector2 vMin, out Vector2 vMax)
		{
			Transform tr = transform;
			vMin = new Vector2(float.PositiveInfinity, float.PositiveInfinity);
			vMax = new Vector2(float.NegativeInfinity, float.NegativeInfinity);
			for (int i = 0; i < 4; i++)
			{
				Vector3 vCorner = new Vector3(vCenter.x + ((i & 1) == 0 ? -0.5f : 0.5f) * vSize.x,
					vCenter.y + ((i & 2) == 0 ? -0.5f : 0.5f) * vSize.y, 0f);
				Vector3 vWorld = tr.TransformPoint(vCorner);
				vMin = new Vector2(Mathf.Min(vMin.x, vWorld.x), Mathf.Min(vMin.y, vWorld.y));
				vMax = new Vector2(Mathf.Max(vMax.x, vWorld.x), Mathf.Max(vMax.y, vWorld.y));
			}
		}

		internal bool IsQueryable
		{
			get { return this != null && enabled && !ReferenceEquals(gameObject, null) && gameObject.activeInHierarchy; }
		}

		internal override void OnEngineDestroyed()
		{
			base.OnEngineDestroyed();
			s_listAll.Remove(this);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		[SerializeField]
		private Vector2 m_vSize = Vector2.one;

		public Vector2 size
		{
			get { return m_vSize; }
			set { m_vSize = value; }
		}

		internal override void GetWorldBox(out Vector2 vMin, out Vector2 vMax)
		{
			LocalRectToWorld(offset, m_vSize, out vMin, out vMax);
		}
	}

	// No simulation: the body keeps what is set on it.
	public sealed class Rigidbody2D : Component
	{
		[SerializeField]
		private bool m_bIsKinematic = false;
		[SerializeField]
		private Vector2 m_vVelocity = Vector2.zero;

		public bool isKinematic
		{
			get { return m_bIsKinematic; }
			set { m_bIsKinematic = value; }
		}

		public Vector2 velocity
		{
			get { return m_vVelocity; }
			set { m_vVelocity = value; }
		}

		// A torque with no simulation turns nothing.
		public void AddTorque(float torque)
		{
		}
	}
}
