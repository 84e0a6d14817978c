// Stand-in for Unity 5 (engine): UnityEngine.Object, base of every engine object, called members only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private static int s_nNextInstanceID = 0;

		internal int m_nInstanceID;
		internal bool m_bDestroyed = false;
		internal string m_strName = "";

		public Object()
		{
			m_nInstanceID = ++s_nNextInstanceID;
		}

		// Component hands the name on to its GameObject, as Unity does.
		public string name
		{
			get { return GetObjectName(); }
			set { SetObjectName(value); }
		}

		internal virtual string GetObjectName()
		{
			return m_strName;
		}

		internal virtual void SetObjectName(string strName)
		{
			m_strName = strName ?? "";
		}

		// "Fake null": a destroyed object compares equal to null, like in Unity.
		internal static bool IsNull(Object obj)
		{
			return ReferenceEquals(obj, null) || obj.m_bDestroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool bXNull = IsNull(x);
			bool bYNull = IsNull(y);
			if (bXNull || bYNull)
				return bXNull && bYNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object obj)
		{
			return !IsNull(obj);
		}

		public override bool Equals(object other)
		{
			if (ReferenceEquals(other, null))
				return IsNull(this);
			Object obj = other as Object;
			if (ReferenceEquals(obj, null))
				return false;
			return this == obj;
		}

		public override int GetHashCode()
		{
			return m_nInstanceID;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		// ---- Instantiate -------------------------------------------------------------------------

		public static Object Instantiate(Object original)
		{
			return EngineClone.Clone(original, null, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return EngineClone.Clone(original, null, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)EngineClone.Clone(original, null, false, Vector3.zero, Quaternion.identity);
		}

		// ---- Destroy -----------------------------------------------------------------------------

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
				return;
			EngineHost.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj))
				return;
			EngineHost.DestroyNow(obj);
		}

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			// allowDestroyingAssets is ignored, so this is the same call as DestroyImmediate(obj);
			// Unity refuses to destroy an asset unless the flag is true.
			DestroyImmediate(obj);
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			if (IsNull(target))
				return;
			GameObject go = target as GameObject;
			if (ReferenceEquals(go, null))
			{
				Component comp = target as Component;
				if (!ReferenceEquals(comp, null))
					go = comp.gameObject;
			}
			if (ReferenceEquals(go, null))
				return;
			if (go.transform.parent != null)
			{
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			go.m_bDontDestroyOnLoad = true;
		}

		// ---- Find --------------------------------------------------------------------------------

		public static Object FindObjectOfType(Type type)
		{
			return EngineHost.FindObjectOfType(type);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)EngineHost.FindObjectOfType(typeof(T));
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return EngineHost.FindObjectsOfType(type).ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<Object> list = EngineHost.FindObjectsOfType(typeof(T));
			T[] arr = new T[list.Count];
			for (int i = 0; i < list.Count; i++)
				arr[i] = (T)list[i];
			return arr;
		}

		// A field-by-field copy with its own instance id (Instantiate of an asset).
		internal Object CloneShallow()
		{
			Object copy = (Object)MemberwiseClone();
			copy.m_nInstanceID = ++s_nNextInstanceID;
			copy.m_bDestroyed = false;
			return copy;
		}

		// Called when the object is destroyed (after OnDestroy for behaviours).
		internal virtual void OnEngineDestroyed()
		{
		}
	}
}
