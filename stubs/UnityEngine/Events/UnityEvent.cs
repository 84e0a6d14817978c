// Stand-in for Unity 5 (engine): UnityEngine.Events (UnityEvent, UnityEvent<T>, UnityAction), called members only.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	// 등록된 리스너를 순서대로 호출한다. 호출 중 예외는 로그로 남기고 다음 리스너로 넘어간다 (Unity와 같음).
	[Serializable]
	public abstract class UnityEventBase
	{
		protected readonly List<Delegate> m_listListeners = new List<Delegate>();

		protected void AddDelegate(Delegate call)
		{
			if (call != null)
				m_listListeners.Add(call);
		}

		protected void RemoveDelegate(Delegate call)
		{
			int nIndex = m_listListeners.LastIndexOf(call);
			if (nIndex >= 0)
				m_listListeners.RemoveAt(nIndex);
		}

		public void RemoveAllListeners()
		{
			m_listListeners.Clear();
		}

		public int GetPersistentEventCount()
		{
			return 0;
		}

		protected void InvokeAll(params object[] args)
		{
			Delegate[] arrCalls = m_listListeners.ToArray();
			for (int i = 0; i < arrCalls.Length; i++)
			{
				try
				{
					arrCalls[i].DynamicInvoke(args);
				}
				catch (System.Reflection.TargetInvocationException e)
				{
					Debug.LogException(e.InnerException ?? e);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call)
		{
			AddDelegate(call);
		}

		public void RemoveListener(UnityAction call)
		{
			RemoveDelegate(call);
		}

		public void Invoke()
		{
			InvokeAll();
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call)
		{
			AddDelegate(call);
		}

		public void RemoveListener(UnityAction<T0> call)
		{
			RemoveDelegate(call);
		}

		public void Invoke(T0 arg0)
		{
			InvokeAll(arg0);
		}
	}
}
