/*
 * Sets the fever particle effect to one of three strengths: level 0 hides it, level 4 shows it at
 * emission 6, and level 5 shows it at emission 9 with faster upward drift and colour animation.
 */
using UnityEngine;

public class CFeverController : MonoBehaviour 
{
    public ParticleEmitter m_peFever;
    public ParticleAnimator m_paFever;
    public ParticleRenderer m_prFever;

    public void FeverLevel0()
    {
        // The object is hidden first and reset to the low settings while inactive.
        this.gameObject.SetActive(false);
        this.m_peFever.maxEmission = 3f;
        this.m_peFever.localVelocity = new Vector3(0f, 1.1f, 0f);
        this.m_paFever.doesAnimateColor = false;
    }

    public void FeverLevel4()
    {
        this.m_peFever.maxEmission = 6f;
        this.m_peFever.localVelocity = new Vector3(0f, 1.1f, 0f);
        this.m_paFever.doesAnimateColor = false;
        this.gameObject.SetActive(true);
    }

    public void FeverLevel5()
    {
        this.m_peFever.maxEmission = 9f;
        this.m_peFever.localVelocity = new Vector3(0f, 1.5f, 0f);
        this.m_paFever.doesAnimateColor = true;
        this.gameObject.SetActive(true);
    }
}
