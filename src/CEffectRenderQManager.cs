/*
 * Once at start, sets the render queue of this object's particle material to RenderQueueCount. It
 * tries the ParticleSystem first and uses the legacy ParticleRenderer only when that is absent.
 */
using UnityEngine;

public class CEffectRenderQManager : MonoBehaviour {

	public int RenderQueueCount;

	// Use this for initialization
	void Start () {
		ParticleSystem mParticle = GetComponent<ParticleSystem>();
		ParticleRenderer mParticleRenderer = GetComponent<ParticleRenderer>();

		if (null != mParticle) {
			mParticle.GetComponent<Renderer>().material.renderQueue = RenderQueueCount;
		} else if (null != mParticleRenderer) {
			mParticleRenderer.GetComponent<Renderer>().material.renderQueue = RenderQueueCount;
		}
	}
}
