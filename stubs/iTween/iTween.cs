// Stand-in for iTween (free tween library, Bob Berkebile): Hash and ValueTo, called members only.
// ValueTo really tweens: it adds an iTween component to the target, which each frame moves the
// value from "from" to "to" over "time" seconds (after "delay") with iTween's default
// easeOutExpo curve and sends it to the "onupdate" method (SendMessage) of the target or of
// "onupdatetarget". "loopType" none / loop / pingPong; a tween that does not loop calls
// "oncomplete" (on the target or "oncompletetarget") and removes itself. Values: float,
// Vector2, Vector3. Keys are read without regard to case, as iTween does.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private enum LoopKind { none, loop, pingPong }

	private object m_From;
	private object m_To;
	private float m_fTime = 1f;
	private float m_fDelay = 0f;
	private LoopKind m_Loop = LoopKind.none;
	private string m_strOnUpdate;
	private GameObject m_OnUpdateTarget;
	private string m_strOnComplete;
	private GameObject m_OnCompleteTarget;

	private float m_fPercentage = 0f;
	private bool m_bReverse = false;
	private bool m_bRunning = false;

	/// <summary>
	/// Pairs of key and value, turned into the table the tween functions read.
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hashTable = new Hashtable(args.Length / 2);
		if (args.Length % 2 != 0)
		{
			Debug.LogError("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		for (int i = 0; i < args.Length - 1; i += 2)
		{
			hashTable.Add(args[i], args[i + 1]);
		}
		return hashTable;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		if (target == null || args == null) return;

		Hashtable table = new Hashtable();
		foreach (DictionaryEntry entry in args)
			table[entry.Key.ToString().ToLowerInvariant()] = entry.Value;

		if (!table.ContainsKey("from") || !table.ContainsKey("to"))
		{
			Debug.LogError("iTween Error: ValueTo() requires an 'onupdate' callback function and a 'from' and 'to' property.");
			return;
		}

		iTween tween = target.AddComponent<iTween>();
		tween.m_From = table["from"];
		tween.m_To = table["to"];
		if (table.ContainsKey("time")) tween.m_fTime = Convert.ToSingle(table["time"]);
		if (table.ContainsKey("delay")) tween.m_fDelay = Convert.ToSingle(table["delay"]);
		if (table.ContainsKey("looptype"))
		{
			string strLoop = table["looptype"].ToString();
			if (string.Equals(strLoop, "loop", StringComparison.OrdinalIgnoreCase)) tween.m_Loop = LoopKind.loop;
			else if (string.Equals(strLoop, "pingPong", StringComparison.OrdinalIgnoreCase)) tween.m_Loop = LoopKind.pingPong;
		}
		tween.m_strOnUpdate = table["onupdate"] as string;
		tween.m_OnUpdateTarget = (table["onupdatetarget"] as GameObject) ?? target;
		tween.m_strOnComplete = table["oncomplete"] as string;
		tween.m_OnCompleteTarget = (table["oncompletetarget"] as GameObject) ?? target;
		tween.m_bRunning = true;
	}

	private void Update()
	{
		if (!m_bRunning) return;

		float fDelta = Time.deltaTime;
		if (m_fDelay > 0f)
		{
			m_fDelay -= fDelta;
			if (m_fDelay > 0f) return;
			fDelta = -m_fDelay;
			m_fDelay = 0f;
		}

		float fStep = (m_fTime > 0f) ? fDelta / m_fTime : 1f;
		m_fPercentage += m_bReverse ? -fStep : fStep;

		bool bFinished = false;
		if (m_fPercentage > 1f || m_fPercentage < 0f)
		{
			switch (m_Loop)
			{
				case LoopKind.loop:
					m_fPercentage = m_fPercentage - Mathf.Floor(m_fPercentage);
					break;
				case LoopKind.pingPong:
					// Turns round at either end.
					m_fPercentage = (m_fPercentage > 1f) ? 2f - m_fPercentage : -m_fPercentage;
					m_fPercentage = Mathf.Clamp01(m_fPercentage);
					m_bReverse = !m_bReverse;
					break;
				default:
					m_fPercentage = Mathf.Clamp01(m_fPercentage);
					bFinished = true;
					break;
			}
		}

		SendValue(EaseOutExpo(m_fPercentage));

		if (bFinished)
		{
			m_bRunning = false;
			if (!string.IsNullOrEmpty(m_strOnComplete) && m_OnCompleteTarget != null)
				m_OnCompleteTarget.SendMessage(m_strOnComplete, SendMessageOptions.DontRequireReceiver);
			Destroy(this);
		}
	}

	private void SendValue(float fEased)
	{
		if (string.IsNullOrEmpty(m_strOnUpdate) || m_OnUpdateTarget == null) return;

		object value;
		if (m_From is Vector2 && m_To is Vector2)
			value = Vector2.Lerp((Vector2)m_From, (Vector2)m_To, fEased);
		else if (m_From is Vector3 && m_To is Vector3)
			value = Vector3.Lerp((Vector3)m_From, (Vector3)m_To, fEased);
		else
		{
			float fFrom = Convert.ToSingle(m_From);
			float fTo = Convert.ToSingle(m_To);
			value = fFrom + (fTo - fFrom) * fEased;
		}
		m_OnUpdateTarget.SendMessage(m_strOnUpdate, value, SendMessageOptions.DontRequireReceiver);
	}

	private static float EaseOutExpo(float t)
	{
		return (t >= 1f) ? 1f : 1f - Mathf.Pow(2f, -10f * t);
	}
}
