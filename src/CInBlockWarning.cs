/*
 * Moves a warning marker to a given height, shows it, plays its animation and hides it again after
 * 1.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class CInBlockWarning : MonoBehaviour
{
    Animator m_Animatior;
    Coroutine m_CurrentCoroutine;
    Vector3 m_Pos;
    void Awake()
    {
        m_Animatior = this.GetComponent<Animator>();
        m_Pos = new Vector3();
    }
    public void SetWarning(float height = 0)
    {
        // Only y changes; x and z keep the object's current position.
        m_Pos = this.transform.position;
        m_Pos.y = height;
        this.transform.position = m_Pos;
        // Activation comes before StartCoroutine because Unity cannot start a coroutine on an
        // inactive object.
        this.gameObject.SetActive(true);
        m_CurrentCoroutine = StartCoroutine(CorRunWarning());
    }
    IEnumerator CorRunWarning()
    {
        this.gameObject.SetActive(true);
        m_Animatior.Play("Warning");
        yield return new WaitForSeconds(1.5f);
        this.gameObject.SetActive(false);
    }
}
