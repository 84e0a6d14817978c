// Stand-in for Unity 5 (engine): Ray, RaycastHit, RaycastHit2D, Physics, Physics2D, LayerMask, called members only.
// The casts really test the rays against the world boxes of the active, enabled colliders, nearest first.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		private Vector3 m_vOrigin;
		private Vector3 m_vDirection;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_vOrigin = origin;
			m_vDirection = direction.normalized;
		}

		public Vector3 origin
		{
			get { return m_vOrigin; }
			set { m_vOrigin = value; }
		}

		public Vector3 direction
		{
			get { return m_vDirection; }
			set { m_vDirection = value.normalized; }
		}
	}

	public struct RaycastHit
	{
		internal Collider m_Collider;
		internal float m_fDistance;

		public Collider collider
		{
			get { return m_Collider; }
		}

		public Transform transform
		{
			// This is always the collider's own transform here, while Unity returns the transform
			// of the attached Rigidbody when there is one.
			get { return m_Collider == null ? null : m_Collider.transform; }
		}

		public float distance
		{
			get { return m_fDistance; }
		}
	}

	public struct RaycastHit2D
	{
		internal Collider2D m_Collider;
		internal float m_fDistance;

		public Collider2D collider
		{
			get { return m_Collider; }
		}

		public Transform transform
		{
			// This is always the collider's own transform here, while Unity returns the transform
			// of the attached Rigidbody2D when there is one.
			get { return m_Collider == null ? null : m_Collider.transform; }
		}

		public float distance
		{
			get { return m_fDistance; }
		}

		// True when something was hit.
		public static implicit operator bool(RaycastHit2D hit)
		{
			return hit.m_Collider != null;
		}
	}

	public struct LayerMask
	{
		// The project's layers (Tags and Layers settings): Unity's built-in ones and the game's own from 8 up.
		private static readonly string[] s_arrLayerNames = new string[32]
		{
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"play", "Popup", "playAction", "playChoco", "playIce", "Action", "ActionTop", "shell",
			"Tutorial", "GameH", "Map", "Prolog", "PrologEffect1", "UITop", "", "",
			"", "", "", "", "", "", "", ""
		};

		private int m_nMask;

		public int value
		{
			get { return m_nMask; }
			set { m_nMask = value; }
		}

		public static implicit operator int(LayerMask mask)
		{
			return mask.m_nMask;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask;
			mask.m_nMask = intVal;
			return mask;
		}

		// -1 for a name that is not a layer, as in Unity.
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
				return -1;
			for (int i = 0; i < s_arrLayerNames.Length; i++)
			{
				if (s_arrLayerNames[i] == layerName)
					return i;
			}
			return -1;
		}

		public static string LayerToName(int layer)
		{
			if (layer < 0 || layer >= s_arrLayerNames.Length)
				return "";
			return s_arrLayerNames[layer];
		}
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			List<RaycastHit> list = CastAll(origin, direction, maxDistance, layerMask);
			hitInfo = list.Count > 0 ? list[0] : new RaycastHit();
			return list.Count > 0;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
		{
			// The hits come sorted nearest first here, while Unity's RaycastAll gives them in no
			// set order.
			return CastAll(ray.origin, ray.direction, maxDistance, layerMask).ToArray();
		}

		private static List<RaycastHit> CastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			List<RaycastHit> listHits = new List<RaycastHit>();
			Vector3 vDir = direction.normalized;
			if (vDir == Vector3.zero)
				return listHits;
			List<Collider> listAll = Collider.s_listAll;
			for (int i = listAll.Count - 1; i >= 0; i--)
			{
				if (listAll[i] == null)
					listAll.RemoveAt(i);
			}
			for (int i = 0; i < listAll.Count; i++)
			{
				Collider col = listAll[i];
				if (!col.IsQueryable || (layerMask & (1 << col.gameObject.layer)) == 0)
					continue;
				Vector3 vMin, vMax;
				col.GetWorldBox(out vMin, out vMax);
				float fEnter;
				// The ray meets the collider's world axis-aligned box, not its real shape, so a
				// turned box or a capsule is hit at its box corners. An origin inside the box
				// gives a hit at distance 0, while Unity's 3D raycasts pass through colliders they
				// start inside.
				if (!RaycastMath.RayBox3(origin, vDir, vMin, vMax, out fEnter) || fEnter > maxDistance)
					continue;
				RaycastHit hit = new RaycastHit();
				hit.m_Collider = col;
				hit.m_fDistance = fEnter;
				listHits.Add(hit);
			}
			listHits.Sort((a, b) => a.m_fDistance.CompareTo(b.m_fDistance));
			return listHits;
		}
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			return Raycast(origin, direction, distance, DefaultRaycastLayers);
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			List<RaycastHit2D> list = CastAll(origin, direction, distance, layerMask);
			return list.Count > 0 ? list[0] : new RaycastHit2D();
		}

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
		{
			return CastAll(origin, direction, distance, DefaultRaycastLayers).ToArray();
		}

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			return CastAll(origin, direction, distance, layerMask).ToArray();
		}

		// A ray that starts inside a collider hits it at distance 0 (queries start in colliders, Unity's default).
		private static List<RaycastHit2D> CastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			List<RaycastHit2D> listHits = new List<RaycastHit2D>();
			float fLen = Mathf.Sqrt(direction.x * direction.x + direction.y * direction.y);
			if (fLen <= 0f)
				return listHits;
			Vector2 vDir = new Vector2(direction.x / fLen, direction.y / fLen);
			if (distance < 0f)
				distance = 0f;
			List<Collider2D> listAll = Collider2D.s_listAll;
			for (int i = listAll.Count - 1; i >= 0; i--)
			{
				if (listAll[i] == null)
					listAll.RemoveAt(i);
			}
			for (int i = 0; i < listAll.Count; i++)
			{
				Collider2D col = listAll[i];
				if (!col.IsQueryable || (layerMask & (1 << col.gameObject.layer)) == 0)
					continue;
				Vector2 vMin, vMax;
				col.GetWorldBox(out vMin, out vMax);
				float fEnter;
				// The ray meets the axis-aligned rectangle around the collider, so a turned
				// BoxCollider2D can be hit where Unity's shape test would miss.
				if (!RaycastMath.RayBox2(origin, vDir, vMin, vMax, out fEnter) || fEnter > distance)
					continue;
				RaycastHit2D hit = new RaycastHit2D();
				hit.m_Collider = col;
				hit.m_fDistance = fEnter;
				listHits.Add(hit);
			}
			// Stable: colliders at the same distance keep the order they were made in.
			List<RaycastHit2D> listSorted = new List<RaycastHit2D>(listHits.Count);
			for (int i = 0; i < listHits.Count; i++)
			{
				int nAt = listSorted.Count;
				while (nAt > 0 && listSorted[nAt - 1].m_fDistance > listHits[i].m_fDistance)
					nAt--;
				listSorted.Insert(nAt, listHits[i]);
			}
			return listSorted;
		}
	}

	// Slab tests of a ray against an axis-aligned box; the entry distance is 0 when the origin is inside.
	internal static class RaycastMath
	{
		private static bool Slab(float fOrigin, float fDir, float fMin, float fMax, ref float fNear, ref float fFar)
		{
			if (Math.Abs(fDir) < 1e-12f)
				return fOrigin >= fMin && fOrigin <= fMax;
			float fT1 = (fMin - fOrigin) / fDir;
			float fT2 = (fMax - fOrigin) / fDir;
			if (fT1 > fT2)
			{
				float fTmp = fT1;
				fT1 = fT2;
				fT2 = fTmp;
			}
			if (fT1 > fNear)
				fNear = fT1;
			if (fT2 < fFar)
				fFar = fT2;
			return fNear <= fFar;
		}

		internal static bool RayBox2(Vector2 vOrigin, Vector2 vDir, Vector2 vMin, Vector2 vMax, out float fEnter)
		{
			float fNear = 0f;
			float fFar = float.PositiveInfinity;
			fEnter = 0f;
			if (!Slab(vOrigin.x, vDir.x, vMin.x, vMax.x, ref fNear, ref fFar))
				return false;
			if (!Slab(vOrigin.y, vDir.y, vMin.y, vMax.y, ref fNear, ref fFar))
				return false;
			fEnter = fNear;
			return true;
		}

		internal static bool RayBox3(Vector3 vOrigin, Vector3 vDir, Vector3 vMin, Vector3 vMax, out float fEnter)
		{
			float fNear = 0f;
			float fFar = float.PositiveInfinity;
			fEnter = 0f;
			if (!Slab(vOrigin.x, vDir.x, vMin.x, vMax.x, ref fNear, ref fFar))
				return false;
			if (!Slab(vOrigin.y, vDir.y, vMin.y, vMax.y, ref fNear, ref fFar))
				return false;
			if (!Slab(vOrigin.z, vDir.z, vMin.z, vMax.z, ref fNear, ref fFar))
				return false;
			fEnter = fNear;
			return true;
		}
	}
}
