/*
 * Hides a pooled bubble effect after its particles have collided m_nMaxBubble times, and
 * SetActionAnimation places the collision surface nResult cells away along local Z before showing
 * it.
 */
using UnityEngine;

public class CBubbleEndCheck : MonoBehaviour {

    public Transform m_traCollision;

    private int nCollisionCount = 0;

    void OnParticleCollision(GameObject other)
    {
        nCollisionCount++;
        if(nCollisionCount >= SingletonNotCreate<CGameManager>.Instance.m_scrBubbleManagerInWater.m_nMaxBubble)
        {
            gameObject.SetActive(false);
            nCollisionCount = 0;
        }
    }

    public void SetActionAnimation(int nResult)
    {
        m_traCollision.localPosition = new Vector3(0f,0f, nResult * MyGameInfo.Instance.moveSize - 0.2f);
        gameObject.SetActive(true);
    }

}
