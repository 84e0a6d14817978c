// Stand-in for Unity 5 (engine): ParticleSystem and the legacy ParticleEmitter, ParticleAnimator, ParticleRenderer,
// called members only. No particles are made; the settings and play state read back as set.
using System;

namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		private bool m_bEmission = true;

		public bool enableEmission
		{
			get { return m_bEmission; }
			set { m_bEmission = value; }
		}

		public void Play()
		{
		}
	}

	public sealed class ParticleEmitter : Component
	{
		public float maxEmission { get; set; }
		public Vector3 localVelocity { get; set; }
	}

	public sealed class ParticleAnimator : Component
	{
		public bool doesAnimateColor { get; set; }
	}

	public sealed class ParticleRenderer : Renderer
	{
	}
}
