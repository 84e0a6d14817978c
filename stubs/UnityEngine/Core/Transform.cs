// Stand-in for Unity 5 (engine): UnityEngine.Transform, called members only. World values are
// computed from the parent chain (position, rotation, scale).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 m_localPosition = Vector3.zero;
		internal Quaternion m_localRotation = Quaternion.identity;
		internal Vector3 m_localScale = Vector3.one;
		internal Transform m_parent;
		internal List<Transform> m_listChildren = new List<Transform>();

		internal Transform()
		{
		}

		internal void CopyFromTransform(Transform old)
		{
			m_localPosition = old.m_localPosition;
			m_localRotation = old.m_localRotation;
			m_localScale = old.m_localScale;
			m_parent = old.m_parent;
			m_listChildren = old.m_listChildren;
			if (!ReferenceEquals(m_parent, null))
			{
				int nIndex = m_parent.m_listChildren.IndexOf(old);
				if (nIndex >= 0)
					m_parent.m_listChildren[nIndex] = this;
			}
			foreach (Transform child in m_listChildren)
				child.m_parent = this;
		}

		// ---- Hierarchy ---------------------------------------------------------------------------

		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (ReferenceEquals(parent, m_parent))
				return;
			if (!ReferenceEquals(parent, null) && (ReferenceEquals(parent, this) || parent.IsChildOfInternal(this)))
			{
				Debug.LogError("SetParent: a transform cannot be parented to itself or one of its children.");
				return;
			}
			Vector3 vPos = position;
			Quaternion qRot = rotation;
			Vector3 vScale = lossyScale;
			bool bWasActive = m_gameObject.activeInHierarchy;

			if (!ReferenceEquals(m_parent, null))
				m_parent.m_listChildren.Remove(this);
			m_parent = parent;
			if (!ReferenceEquals(parent, null))
				parent.m_listChildren.Add(this);

			if (worldPositionStays)
			{
				position = vPos;
				rotation = qRot;
				Vector3 vParentScale = ReferenceEquals(parent, null) ? Vector3.one : parent.lossyScale;
				m_localScale = new Vector3(SafeDiv(vScale.x, vParentScale.x), SafeDiv(vScale.y, vParentScale.y), SafeDiv(vScale.z, vParentScale.z));
			}

			bool bIsActive = m_gameObject.activeInHierarchy;
			if (!bWasActive && bIsActive)
				EngineHost.ActivateTree(m_gameObject);
			else if (bWasActive && !bIsActive)
				EngineHost.DeactivateTree(m_gameObject);
		}

		// Removes this transform from its parent without any life-cycle calls (used on destroy).
		internal void DetachFromParent()
		{
			if (!ReferenceEquals(m_parent, null))
				m_parent.m_listChildren.Remove(this);
			m_parent = null;
		}

		private static float SafeDiv(float a, float b)
		{
			return b == 0f ? a : a / b;
		}

		internal bool IsChildOfInternal(Transform ancestor)
		{
			for (Transform t = m_parent; !ReferenceEquals(t, null); t = t.m_parent)
			{
				if (ReferenceEquals(t, ancestor))
					return true;
			}
			return false;
		}

		// True for the transform itself and for anything below parent.
		public bool IsChildOf(Transform parent)
		{
			if (ReferenceEquals(parent, null))
				return false;
			return ReferenceEquals(this, parent) || IsChildOfInternal(parent);
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (!ReferenceEquals(t.m_parent, null))
					t = t.m_parent;
				return t;
			}
		}

		public int childCount
		{
			get { return m_listChildren.Count; }
		}

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= m_listChildren.Count)
				throw new UnityException("Transform child out of bounds");
			return m_listChildren[index];
		}

		// Finds a child by name, or by a path of names separated by '/', inactive children too.
		public Transform Find(string name)
		{
			if (name == null)
				return null;
			Transform current = this;
			string[] parts = name.Split('/');
			foreach (string part in parts)
			{
				if (part.Length == 0)
					continue;
				Transform found = null;
				foreach (Transform child in current.m_listChildren)
				{
					if (child.m_gameObject.m_strName == part)
					{
						found = child;
						break;
					}
				}
				if (ReferenceEquals(found, null))
					return null;
				current = found;
			}
			return current;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public int GetSiblingIndex()
		{
			// A root transform always gives 0 in this stub, while Unity gives its index among the
			// root objects of its scene.
			return ReferenceEquals(m_parent, null) ? 0 : m_parent.m_listChildren.IndexOf(this);
		}

		public void SetSiblingIndex(int index)
		{
			// A root transform keeps its place here, while Unity reorders it among the root
			// objects of its scene.
			if (ReferenceEquals(m_parent, null))
				return;
			List<Transform> list = m_parent.m_listChildren;
			list.Remove(this);
			if (index < 0)
				index = 0;
			if (index > list.Count)
				index = list.Count;
			list.Insert(index, this);
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(m_listChildren).GetEnumerator();
		}

		// ---- Local values ------------------------------------------------------------------------

		public Vector3 localPosition
		{
			get { return m_localPosition; }
			set { m_localPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_localRotation; }
			set { m_localRotation = value.Normalized(); }
		}

		public Vector3 localEulerAngles
		{
			get { return m_localRotation.eulerAngles; }
			set { m_localRotation = Quaternion.Euler(value); }
		}

		public Vector3 localScale
		{
			get { return m_localScale; }
			set { m_localScale = value; }
		}

		// ---- World values ------------------------------------------------------------------------

		public Vector3 position
		{
			get { return ReferenceEquals(m_parent, null) ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = ReferenceEquals(m_parent, null) ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return ReferenceEquals(m_parent, null) ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = (ReferenceEquals(m_parent, null) ? value : Quaternion.Inverse(m_parent.rotation) * value).Normalized(); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			get
			{
				if (ReferenceEquals(m_parent, null))
					return m_localScale;
				// Local scales are multiplied axis by axis, with the rotations between levels left
				// out, while Unity derives lossyScale from the world matrix: a child turned 90
				// degrees about z under a parent scaled (2, 1, 1) gets (1, 2, 1) in Unity but (2,
				// 1, 1) here.
				return Vector3.Scale(m_parent.lossyScale, m_localScale);
			}
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 v = m_localRotation * Vector3.Scale(m_localScale, position) + m_localPosition;
			return ReferenceEquals(m_parent, null) ? v : m_parent.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 v = ReferenceEquals(m_parent, null) ? position : m_parent.InverseTransformPoint(position);
			v = Quaternion.Inverse(m_localRotation) * (v - m_localPosition);
			return new Vector3(SafeDiv(v.x, m_localScale.x), SafeDiv(v.y, m_localScale.y), SafeDiv(v.z, m_localScale.z));
		}

		// ---- Movement ----------------------------------------------------------------------------

		public void Translate(Vector3 translation)
		{
			Translate(translation, Space.Self);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			if (relativeTo == Space.World)
				position += translation;
			else
				position += rotation * translation;
		}

		public void Rotate(Vector3 eulerAngles)
		{
			Rotate(eulerAngles, Space.Self);
		}

		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self)
				localRotation = m_localRotation * q;
			else
				rotation = q * rotation;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self);
		}
	}
}
