// Stand-in for Unity 5 (engine): UnityEngine.GameObject, called members only.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		// The Transform (or RectTransform) is always the first component.
		internal List<Component> m_listComponents = new List<Component>();
		internal bool m_bActiveSelf = true;
		internal bool m_bDontDestroyOnLoad = false;
		// An asset (a prefab loaded by Resources) is never in the scene: no life cycle, not found by Find.
		internal bool m_bIsAsset = false;
		internal string m_strTag = "Untagged";
		internal int m_nLayer = 0;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string strName, bool bRegister)
		{
			m_strName = strName ?? "";
			Transform tr = new Transform();
			tr.m_gameObject = this;
			m_listComponents.Add(tr);
			if (bRegister)
				EngineHost.RegisterGameObject(this);
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Transform transform
		{
			get { return (Transform)m_listComponents[0]; }
		}

		public string tag
		{
			get { return m_strTag; }
			// Any string is stored here, and null becomes Untagged; Unity rejects a tag that is
			// not defined in the tag manager and reports an error.
			set { m_strTag = value ?? "Untagged"; }
		}

		public int layer
		{
			get { return m_nLayer; }
			// Any int is stored here; Unity accepts only layers 0 to 31 and logs an error for
			// other values.
			set { m_nLayer = value; }
		}

		public bool CompareTag(string tag)
		{
			// A tag that is not defined simply gives false here; Unity reports an error for it.
			return m_strTag == tag;
		}

		public bool activeSelf
		{
			get { return m_bActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (m_bDestroyed || !m_bActiveSelf)
					return false;
				Transform parent = transform.m_parent;
				if (ReferenceEquals(parent, null))
					return !m_bIsAsset;
				return parent.m_gameObject.activeInHierarchy;
			}
		}

		internal bool IsAssetTree
		{
			get { return transform.root.m_gameObject.m_bIsAsset; }
		}

		public void SetActive(bool value)
		{
			if (m_bDestroyed || m_bActiveSelf == value)
				return;
			bool bWasActive = activeInHierarchy;
			m_bActiveSelf = value;
			bool bIsActive = activeInHierarchy;
			if (!bWasActive && bIsActive)
				EngineHost.ActivateTree(this);
			else if (bWasActive && !bIsActive)
				EngineHost.DeactivateTree(this);
		}

		// Unity 4's call, kept in Unity 5: the object and everything below it.
		public void SetActiveRecursively(bool state)
		{
			SetActive(state);
			foreach (Transform child in transform.m_listChildren.ToArray())
				child.m_gameObject.SetActiveRecursively(state);
		}

		// ---- Components --------------------------------------------------------------------------

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
			{
				Debug.LogError("AddComponent: cannot add a component of type " + componentType);
				return null;
			}
			if (componentType == typeof(Transform))
				return transform;
			if (componentType == typeof(RectTransform))
				return EnsureRectTransform();
			EngineHost.AddRequiredComponents(this, componentType);
			Component comp = (Component)Activator.CreateInstance(componentType, true);
			comp.m_gameObject = this;
			m_listComponents.Add(comp);
			EngineHost.RegisterComponent(comp);
			MonoBehaviour mb = comp as MonoBehaviour;
			if (!ReferenceEquals(mb, null) && EngineHost.s_nSuppressAwake == 0 && activeInHierarchy)
				EngineHost.AwakeAndEnable(mb);
			return comp;
		}

		// Swaps the plain Transform for a RectTransform, keeping its values, parent and children.
		internal RectTransform EnsureRectTransform()
		{
			RectTransform rt = transform as RectTransform;
			if (!ReferenceEquals(rt, null))
				return rt;
			Transform old = transform;
			rt = new RectTransform();
			rt.m_gameObject = this;
			rt.CopyFromTransform(old);
			m_listComponents[0] = rt;
			old.m_bDestroyed = true;
			EngineHost.RegisterComponent(rt);
			return rt;
		}

		public T GetComponent<T>()
		{
			// Any T is looked up here, and a type that matches nothing gives default(T); Unity
			// throws an ArgumentException when T is neither a Component nor an interface.
			Component comp = GetComponent(typeof(T));
			if (ReferenceEquals(comp, null))
				return default(T);
			return (T)(object)comp;
		}

		public Component GetComponent(Type type)
		{
			for (int i = 0; i < m_listComponents.Count; i++)
			{
				Component comp = m_listComponents[i];
				if (!comp.m_bDestroyed && type.IsInstanceOfType(comp))
					return comp;
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			CollectComponents(typeof(T), list);
			return list.ToArray();
		}

		internal void CollectComponents<T>(Type type, List<T> list)
		{
			for (int i = 0; i < m_listComponents.Count; i++)
			{
				Component comp = m_listComponents[i];
				if (!comp.m_bDestroyed && type.IsInstanceOfType(comp))
					list.Add((T)(object)comp);
			}
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			Component comp = GetComponentInChildren(typeof(T), includeInactive);
			if (ReferenceEquals(comp, null))
				return default(T);
			return (T)(object)comp;
		}

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy && !IsAssetTree)
				return null;
			if (!includeInactive && !m_bActiveSelf)
				return null;
			Component comp = GetComponent(type);
			if (!ReferenceEquals(comp, null))
				return comp;
			List<Transform> children = transform.m_listChildren;
			for (int i = 0; i < children.Count; i++)
			{
				comp = children[i].m_gameObject.GetComponentInChildren(type, includeInactive);
				if (!ReferenceEquals(comp, null))
					return comp;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			CollectInChildren(typeof(T), includeInactive, list);
			return list.ToArray();
		}

		internal void CollectInChildren<T>(Type type, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !m_bActiveSelf)
				return;
			CollectComponents(type, list);
			List<Transform> children = transform.m_listChildren;
			for (int i = 0; i < children.Count; i++)
				children[i].m_gameObject.CollectInChildren(type, includeInactive, list);
		}

		// ---- Messages ----------------------------------------------------------------------------

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool bReceived = false;
			if (activeInHierarchy)
			{
				Component[] comps = m_listComponents.ToArray();
				foreach (Component comp in comps)
				{
					MonoBehaviour mb = comp as MonoBehaviour;
					if (ReferenceEquals(mb, null) || mb.m_bDestroyed)
						continue;
					if (EngineHost.InvokeMessage(mb, methodName, value, true))
						bReceived = true;
				}
			}
			if (!bReceived && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// ---- Find --------------------------------------------------------------------------------

		public static GameObject Find(string name)
		{
			return EngineHost.FindGameObject(name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineHost.FindGameObjectsWithTag(tag).ToArray();
		}
	}
}
