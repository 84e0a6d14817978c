// Stand-in for the native bridge of the mobile SDKs (NM*, DraveLio.IAP): answers reach the game on a later frame, as they do on a device.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A device SDK answers through a callback on the main thread a frame or more after the call.
/// Post() queues the answer; a hidden runner object, kept across scene loads, delivers it from its
/// Update on a later frame than the one the call was made in.
/// </summary>
public class SdkCallbackRunner : MonoBehaviour
{
	static readonly object s_lock = new object();
	static List<Action> s_listIncoming = new List<Action>();
	static SdkCallbackRunner s_runner;

	List<Action> m_listReady = new List<Action>();

	public static void Post(Action action)
	{
		if (action == null)
			return;

		lock (s_lock)
		{
			s_listIncoming.Add(action);
		}

		if (s_runner == null)
		{
			GameObject go = new GameObject("SdkCallbackRunner");
			UnityEngine.Object.DontDestroyOnLoad(go);
			s_runner = go.AddComponent<SdkCallbackRunner>();
		}
	}

	void Update()
	{
		// Answers made ready on the previous frame run now; those posted since wait for the next
		// frame, so no answer arrives in the frame of its call.
		List<Action> listRun = m_listReady;
		lock (s_lock)
		{
			m_listReady = s_listIncoming;
			s_listIncoming = new List<Action>();
		}

		for (int i = 0; i < listRun.Count; i++)
		{
			try
			{
				listRun[i]();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}
	}

	void OnDestroy()
	{
		// Answers that were ready go back to the queue for the next runner.
		lock (s_lock)
		{
			m_listReady.AddRange(s_listIncoming);
			s_listIncoming = m_listReady;
			m_listReady = new List<Action>();
		}
		if (s_runner == this)
			s_runner = null;
	}
}
