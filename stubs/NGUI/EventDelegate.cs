// Stand-in for NGUI (asset-store plug-in): EventDelegate, called members only.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A callback kept either as a delegate or as a MonoBehaviour plus a method name, the way NGUI's
/// tweens and buttons keep their "on finished" / "on click" lists.
/// </summary>
[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	MonoBehaviour mTarget;
	string mMethodName;
	Callback mCallback;
	MethodInfo mMethod;

	public EventDelegate() { }

	public EventDelegate(Callback call) { Set(call); }

	public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

	/// <summary>True when there is something to call: a delegate, or a live target with a method name.</summary>
	public bool isValid
	{
		get
		{
			if (mCallback != null)
			{
				UnityEngine.Object owner = mCallback.Target as UnityEngine.Object;
				if (ReferenceEquals(owner, null)) return true;
				// a delegate on a destroyed object is no longer called
				return owner != null;
			}
			return mTarget != null && !string.IsNullOrEmpty(mMethodName);
		}
	}

	public void Set(Callback call)
	{
		mCallback = call;
		mTarget = null;
		mMethodName = null;
		mMethod = null;
	}

	/// <summary>Binds the delegate to a method of the target found by name (any visibility), like NGUI.</summary>
	public void Set(MonoBehaviour target, string methodName)
	{
		mCallback = null;
		mTarget = target;
		mMethodName = methodName;
		mMethod = null;
	}

	/// <summary>Calls the delegate or the named method. Returns false when there was nothing to call.</summary>
	public bool Execute()
	{
		if (!isValid) return false;

		if (mCallback != null)
		{
			mCallback();
			return true;
		}

		if (mMethod == null || mMethod.DeclaringType == null || !mMethod.DeclaringType.IsAssignableFrom(mTarget.GetType()))
		{
			mMethod = FindMethod(mTarget.GetType(), mMethodName);
		}
		if (mMethod == null)
		{
			Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
			return false;
		}

		ParameterInfo[] pars = mMethod.GetParameters();
		object[] args = null;
		if (pars.Length > 0)
		{
			// NGUI passes default values for parameters that were not bound
			args = new object[pars.Length];
			for (int i = 0; i < pars.Length; ++i)
			{
				Type t = pars[i].ParameterType;
				args[i] = pars[i].HasDefaultValue ? pars[i].DefaultValue : (t.IsValueType ? Activator.CreateInstance(t) : null);
			}
		}

		try
		{
			mMethod.Invoke(mTarget, args);
		}
		catch (TargetInvocationException ex)
		{
			// Rethrown with its own stack, so the log shows where the handler failed.
			if (ex.InnerException != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
			throw;
		}
		return true;
	}

	static MethodInfo FindMethod(Type type, string name)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = type; t != null; t = t.BaseType)
		{
			MethodInfo best = null;
			foreach (MethodInfo mi in t.GetMethods(flags))
			{
				if (mi.Name != name) continue;
				if (best == null || mi.GetParameters().Length < best.GetParameters().Length) best = mi;
			}
			if (best != null) return best;
		}
		return null;
	}

	public override bool Equals(object obj)
	{
		if (ReferenceEquals(this, obj)) return true;
		EventDelegate other = obj as EventDelegate;
		if (other != null)
		{
			if (mCallback != null) return mCallback.Equals(other.mCallback);
			if (other.mCallback != null) return false;
			return ReferenceEquals(mTarget, other.mTarget) && string.Equals(mMethodName, other.mMethodName);
		}
		Callback cb = obj as Callback;
		if (cb != null) return mCallback != null && mCallback.Equals(cb);
		return false;
	}

	public override int GetHashCode() { return 0; }

	/// <summary>Runs every delegate of the list; an exception in one is logged and the rest still run.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				try
				{
					del.Execute();
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
				}
				// the callback may have changed the list
				if (i >= list.Count) break;
				if (list[i] != del) continue;
			}
			++i;
		}
	}

	/// <summary>Clears the list and puts the callback in it alone.</summary>
	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		list.Clear();
		if (callback == null) return null;
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	/// <summary>Clears the list and puts the delegate in it alone.</summary>
	public static void Set(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return;
		list.Clear();
		if (del != null) list.Add(del);
	}

	/// <summary>Appends the delegate unless an equal one is already in the list.</summary>
	public static void Add(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null || del == null) return;
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate d = list[i];
			if (d != null && d.Equals(del)) return;
		}
		list.Add(del);
	}

	/// <summary>Removes the first delegate equal to the given one.</summary>
	public static bool Remove(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate d = list[i];
			if (d != null && d.Equals(del))
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}
}
