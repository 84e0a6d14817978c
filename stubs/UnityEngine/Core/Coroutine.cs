// Stand-in for Unity 5 (engine): Coroutine and the yield instructions, called members only.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	// Base of everything a coroutine may yield.
	//
	// Hook for the other engine stand-ins (WWW, AssetBundleRequest ...): a YieldInstruction subclass
	// overrides KeepWaiting; the coroutine that yields it resumes on the first frame (after Update)
	// on which KeepWaiting is false.
	public class YieldInstruction
	{
		internal virtual bool KeepWaiting
		{
			get { return false; }
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_fSeconds;

		public WaitForSeconds(float seconds)
		{
			m_fSeconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	// A running coroutine. Yielding one waits until it has finished.
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal string m_strMethodName;
		internal Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal bool m_bDone = false;

		// What the coroutine waits for now.
		internal EngineHost.WaitKind m_eWait = EngineHost.WaitKind.None;
		internal float m_fWaitUntilTime;
		internal int m_nWaitFrame;
		internal object m_waitObject;

		internal Coroutine()
		{
		}

		internal override bool KeepWaiting
		{
			get { return !m_bDone; }
		}
	}

	// Base of the asynchronous loads (Resources.LoadAsync, asset bundles); a coroutine that yields one
	// waits until isDone.
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_bIsDone = true;

		public bool isDone
		{
			get { return m_bIsDone; }
		}

		public float progress
		{
			get { return m_bIsDone ? 1f : 0f; }
		}

		internal override bool KeepWaiting
		{
			get { return !isDone; }
		}
	}
}
