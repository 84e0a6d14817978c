// Stand-in for Unity 5 (engine): AudioSource and AudioClip, called members only. No sound is made; the source
// keeps its clip, settings and play state, and its time runs on the real clock while it plays.
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		internal float m_fLength = 0f;

		// Seconds; 0 for a clip whose data is not here.
		public float length
		{
			get { return m_fLength; }
		}
	}

	public sealed class AudioSource : Behaviour
	{
		[SerializeField]
		private AudioClip m_Clip;
		[SerializeField]
		private bool m_bLoop = false;
		[SerializeField]
		private float m_fVolume = 1f;

		private bool m_bPlaying = false;
		private bool m_bPaused = false;
		private float m_fStartOffset = 0f;
		private float m_fStartReal = 0f;

		public AudioClip clip
		{
			get { return m_Clip; }
			set
			{
				if (m_Clip == value)
					return;
				m_Clip = value;
				m_bPlaying = false;
				m_bPaused = false;
				m_fStartOffset = 0f;
			}
		}

		public bool loop
		{
			get { return m_bLoop; }
			set { m_bLoop = value; }
		}

		public float volume
		{
			get { return m_fVolume; }
			set { m_fVolume = Mathf.Clamp01(value); }
		}

		private float ClipLength
		{
			get { return m_Clip == null ? 0f : m_Clip.length; }
		}

		private float RawTime
		{
			get
			{
				if (!m_bPlaying || m_bPaused)
					return m_fStartOffset;
				return m_fStartOffset + (Time.realtimeSinceStartup - m_fStartReal);
			}
		}

		// Playing from Play until Stop; a clip that is not looped also ends when its length has played.
		public bool isPlaying
		{
			get
			{
				if (!m_bPlaying || m_bPaused)
					return false;
				float fLength = ClipLength;
				if (!m_bLoop && fLength > 0f && RawTime >= fLength)
				{
					m_bPlaying = false;
					m_fStartOffset = 0f;
					return false;
				}
				return true;
			}
		}

		// Position in the clip, in seconds.
		public float time
		{
			get
			{
				float fTime = RawTime;
				float fLength = ClipLength;
				if (fLength > 0f)
				{
					if (m_bLoop)
						fTime %= fLength;
					else if (fTime > fLength)
						fTime = m_bPlaying && !m_bPaused ? 0f : fLength;
				}
				return fTime;
			}
			set
			{
				float fLength = ClipLength;
				float fTime = Math.Max(0f, value);
				if (fLength > 0f && fTime > fLength)
					fTime = fLength;
				m_fStartOffset = fTime;
				m_fStartReal = Time.realtimeSinceStartup;
			}
		}

		public void Play()
		{
			if (!m_bPaused)
				m_fStartOffset = m_bPlaying ? 0f : m_fStartOffset;
			m_bPlaying = true;
			m_bPaused = false;
			m_fStartReal = Time.realtimeSinceStartup;
		}

		public void Pause()
		{
			if (!m_bPlaying || m_bPaused)
				return;
			m_fStartOffset = RawTime;
			m_bPaused = true;
		}

		public void Stop()
		{
			m_bPlaying = false;
			m_bPaused = false;
			m_fStartOffset = 0f;
		}

		// A one-shot does not change the source's own clip or state.
		public void PlayOneShot(AudioClip clip)
		{
		}
	}
}
