// Stand-in for Unity 5 (engine): UnityEngine.Component and UnityEngine.Behaviour, called members only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject
		{
			get { return m_gameObject; }
		}

		public Transform transform
		{
			get { return ReferenceEquals(m_gameObject, null) ? null : m_gameObject.transform; }
		}

		internal override string GetObjectName()
		{
			return ReferenceEquals(m_gameObject, null) ? m_strName : m_gameObject.m_strName;
		}

		internal override void SetObjectName(string strName)
		{
			if (ReferenceEquals(m_gameObject, null))
				m_strName = strName ?? "";
			else
				m_gameObject.m_strName = strName ?? "";
		}

		public string tag
		{
			get { return m_gameObject.tag; }
			set { m_gameObject.tag = value; }
		}

		public bool CompareTag(string tag)
		{
			return m_gameObject.CompareTag(tag);
		}

		public T GetComponent<T>()
		{
			return m_gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return m_gameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return m_gameObject.GetComponentInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_gameObject.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return m_gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName)
		{
			m_gameObject.SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			m_gameObject.SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			m_gameObject.SendMessage(methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		internal bool m_bEnabled = true;

		// Turning a MonoBehaviour on or off calls its OnEnable / OnDisable while its object is active.
		public bool enabled
		{
			get { return m_bEnabled; }
			set
			{
				if (m_bEnabled == value)
					return;
				m_bEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (ReferenceEquals(mb, null) || m_bDestroyed || ReferenceEquals(m_gameObject, null))
					return;
				if (!m_gameObject.activeInHierarchy)
					return;
				if (value)
					EngineHost.AwakeAndEnable(mb);
				else
					EngineHost.DisableBehaviour(mb);
			}
		}
	}
}
