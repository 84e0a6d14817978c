// Stand-in for Unity 5 (engine): Animator, AnimatorStateInfo, Animation (legacy), AnimationCurve, Keyframe,
// called members only. No clip data is here: a played state or clip runs for DEFAULT_CLIP_LENGTH seconds of game
// time (times speed), then the Animator goes back to its entry state and a legacy Animation stops playing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string m_strName;
		internal int m_nNameHash;
		internal float m_fLength;

		public bool IsName(string name)
		{
			if (name == null || m_strName == null)
				return false;
			return name == m_strName || name == "Base Layer." + m_strName;
		}

		public int nameHash
		{
			get { return m_nNameHash; }
		}

		public float length
		{
			get { return m_fLength; }
		}
	}

	public class Animator : Behaviour
	{
		public const float DEFAULT_CLIP_LENGTH = 1f;

		[SerializeField]
		private float m_fSpeed = 1f;
		private string m_strState = "";
		private float m_fStateStart = 0f;

		public float speed
		{
			get { return m_fSpeed; }
			set { m_fSpeed = value; }
		}

		private static readonly Dictionary<int, string> s_dicHashNames = new Dictionary<int, string>();

		public static int StringToHash(string name)
		{
			int nHash = unchecked((int)Crc32(name ?? ""));
			lock (s_dicHashNames)
				s_dicHashNames[nHash] = name ?? "";
			return nHash;
		}

		private static uint Crc32(string str)
		{
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes(str))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
			}
			return crc ^ 0xFFFFFFFFu;
		}

		public void Play(string stateName)
		{
			Play(stateName, -1, 0f);
		}

		public void Play(string stateName, int layer)
		{
			Play(stateName, layer, 0f);
		}

		// By the hash of the state's name (Animator.StringToHash); a hash not met before names no known state.
		public void Play(int stateNameHash)
		{
			string strName;
			lock (s_dicHashNames)
			{
				if (!s_dicHashNames.TryGetValue(stateNameHash, out strName))
					strName = "#" + stateNameHash;
			}
			Play(strName, -1, 0f);
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			m_strState = stateName ?? "";
			StringToHash(m_strState);
			float fNorm = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
			m_fStateStart = Time.time - fNorm * DEFAULT_CLIP_LENGTH / (m_fSpeed == 0f ? 1f : Math.Abs(m_fSpeed));
		}

		private float StateNormalizedTime
		{
			get { return (Time.time - m_fStateStart) * Math.Abs(m_fSpeed) / DEFAULT_CLIP_LENGTH; }
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			// A played state that has run its length hands back to the entry state.
			if (m_strState.Length > 0 && StateNormalizedTime >= 1f)
			{
				m_strState = "";
				m_fStateStart = Time.time;
			}
			AnimatorStateInfo info = new AnimatorStateInfo();
			info.m_strName = m_strState;
			info.m_nNameHash = StringToHash("Base Layer." + m_strState);
			info.m_fLength = DEFAULT_CLIP_LENGTH;
			return info;
		}

		// No controller here: a parameter drives no transition, so no transition is ever under way.
		public bool IsInTransition(int layerIndex)
		{
			return false;
		}

		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo();
		}

		// No controller here: a parameter drives no transition.
		public void SetTrigger(string name)
		{
		}

		public void SetBool(string name, bool value)
		{
		}

		public void SetInteger(string name, int value)
		{
		}
	}

	// Legacy Animation component.
	public sealed class Animation : Behaviour
	{
		public const float DEFAULT_CLIP_LENGTH = 1f;

		private string m_strPlaying;
		private float m_fStart;

		public bool Play()
		{
			return Play(name);
		}

		public bool Play(string animation)
		{
			m_strPlaying = animation ?? "";
			m_fStart = Time.time;
			return true;
		}

		public bool isPlaying
		{
			get
			{
				if (m_strPlaying == null)
					return false;
				if (!enabled || Time.time - m_fStart >= DEFAULT_CLIP_LENGTH)
				{
					m_strPlaying = null;
					return false;
				}
				return true;
			}
		}

	}

	public struct Keyframe
	{
		private float m_fTime;
		private float m_fValue;
		private float m_fInTangent;
		private float m_fOutTangent;

		public Keyframe(float time, float value)
		{
			m_fTime = time;
			m_fValue = value;
			m_fInTangent = 0f;
			m_fOutTangent = 0f;
		}

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			m_fTime = time;
			m_fValue = value;
			m_fInTangent = inTangent;
			m_fOutTangent = outTangent;
		}

		public float time
		{
			get { return m_fTime; }
			set { m_fTime = value; }
		}

		public float value
		{
			get { return m_fValue; }
			set { m_fValue = value; }
		}

		public float inTangent
		{
			get { return m_fInTangent; }
			set { m_fInTangent = value; }
		}

		public float outTangent
		{
			get { return m_fOutTangent; }
			set { m_fOutTangent = value; }
		}
	}

	// Keys sorted by time; Evaluate is the cubic Hermite curve through them with their tangents,
	// held at the first and last values outside the keys.
	[Serializable]
	public class AnimationCurve
	{
		private readonly List<Keyframe> m_listKeys = new List<Keyframe>();
		// Keys added by AddKey(time, value) take smooth tangents from their neighbours, as in Unity.
		private readonly List<bool> m_listAuto = new List<bool>();

		public AnimationCurve()
		{
		}

		public AnimationCurve(params Keyframe[] keys)
		{
			if (keys == null)
				return;
			for (int i = 0; i < keys.Length; i++)
				Insert(keys[i], false);
		}

		public Keyframe[] keys
		{
			get { return m_listKeys.ToArray(); }
			set
			{
				m_listKeys.Clear();
				m_listAuto.Clear();
				if (value == null)
					return;
				for (int i = 0; i < value.Length; i++)
					Insert(value[i], false);
			}
		}

		public int length
		{
			get { return m_listKeys.Count; }
		}

		public int AddKey(float time, float value)
		{
			int nIndex = Insert(new Keyframe(time, value), true);
			if (nIndex >= 0)
				SmoothAutoTangents();
			return nIndex;
		}

		// -1 when a key already sits at that time, as in Unity.
		private int Insert(Keyframe key, bool bAuto)
		{
			int nAt = 0;
			while (nAt < m_listKeys.Count && m_listKeys[nAt].time < key.time)
				nAt++;
			if (nAt < m_listKeys.Count && m_listKeys[nAt].time == key.time)
				return -1;
			m_listKeys.Insert(nAt, key);
			m_listAuto.Insert(nAt, bAuto);
			return nAt;
		}

		private void SmoothAutoTangents()
		{
			for (int i = 0; i < m_listKeys.Count; i++)
			{
				if (!m_listAuto[i])
					continue;
				float fTangent = 0f;
				if (i > 0 && i < m_listKeys.Count - 1)
				{
					Keyframe prev = m_listKeys[i - 1];
					Keyframe next = m_listKeys[i + 1];
					float fDt = next.time - prev.time;
					fTangent = fDt == 0f ? 0f : (next.value - prev.value) / fDt;
				}
				Keyframe key = m_listKeys[i];
				key.inTangent = fTangent;
				key.outTangent = fTangent;
				m_listKeys[i] = key;
			}
		}

		public float Evaluate(float time)
		{
			int nCount = m_listKeys.Count;
			if (nCount == 0)
				return 0f;
			if (nCount == 1 || time <= m_listKeys[0].time)
				return m_listKeys[0].value;
			if (time >= m_listKeys[nCount - 1].time)
				return m_listKeys[nCount - 1].value;
			int i = 1;
			while (i < nCount - 1 && m_listKeys[i].time < time)
				i++;
			Keyframe k0 = m_listKeys[i - 1];
			Keyframe k1 = m_listKeys[i];
			float fDt = k1.time - k0.time;
			if (fDt <= 0f)
				return k1.value;
			if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent))
				return k0.value;
			float t = (time - k0.time) / fDt;
			float t2 = t * t;
			float t3 = t2 * t;
			float h00 = 2f * t3 - 3f * t2 + 1f;
			float h10 = t3 - 2f * t2 + t;
			float h01 = -2f * t3 + 3f * t2;
			float h11 = t3 - t2;
			return h00 * k0.value + h10 * fDt * k0.outTangent + h01 * k1.value + h11 * fDt * k1.inTangent;
		}
	}
}
