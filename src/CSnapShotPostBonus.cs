/*
 * Hides its own game object at start when the player's snapshot share reward value is zero.
 */
using UnityEngine;

public class CSnapShotPostBonus : MonoBehaviour
{
    enum POST
    {
        NOT_YET = 0,
        DONE,
    }

    void Start()
    {
        if (0 == Singleton<MyInfo>.Instance.m_nSnapShotShareReward)
        {
            gameObject.SetActive(false);
        }
    }
}
