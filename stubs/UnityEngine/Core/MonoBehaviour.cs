// Stand-in for Unity 5 (engine): UnityEngine.MonoBehaviour, called members only. The life cycle
// (Awake, OnEnable, Start, Update ...) is found by name through reflection and run by EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Coroutine starts first check the method or routine and the object's state here, then pass to
	/// EngineHost, as do the stops and the Invoke calls.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool m_bAwakeCalled = false;
		internal bool m_bOnEnableCalled = false;
		internal bool m_bStartCalled = false;

		// ---- Coroutines --------------------------------------------------------------------------

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StartCoroutineInternal(routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo method = EngineHost.FindMethod(GetType(), methodName, value != null ? 1 : -1, value != null ? value.GetType() : null);
			if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = method.GetParameters().Length == 1 ? new object[] { value } : null;
			IEnumerator routine;
			try
			{
				routine = (IEnumerator)method.Invoke(this, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
			return StartCoroutineInternal(routine, methodName);
		}

		private Coroutine StartCoroutineInternal(IEnumerator routine, string methodName)
		{
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: routine is null");
				return null;
			}
			if (m_bDestroyed || ReferenceEquals(m_gameObject, null) || !m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return EngineHost.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			EngineHost.StopCoroutines(this, routine, null, null);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine == null)
				return;
			EngineHost.StopCoroutines(this, null, routine, null);
		}

		public void StopCoroutine(string methodName)
		{
			EngineHost.StopCoroutines(this, null, null, methodName);
		}

		public void StopAllCoroutines()
		{
			EngineHost.StopAllCoroutines(this);
		}

		// ---- Invoke ------------------------------------------------------------------------------

		public void Invoke(string methodName, float time)
		{
			EngineHost.AddInvoke(this, methodName, time, -1f);
		}

		public void CancelInvoke()
		{
			EngineHost.CancelInvoke(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			EngineHost.CancelInvoke(this, methodName);
		}
	}
}
