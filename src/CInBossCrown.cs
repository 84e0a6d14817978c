/*
 * Drives a boss crown through a small state machine of coroutines. RunEnter places and activates
 * it, and the enter coroutine waits out its animation, moves the crown down and pauses. The leave
 * coroutine then plays its animation and destroys the object. State changes go through NextState,
 * which looks up a private method named after the current emSTATE value.
 */
using UnityEngine;
using System.Collections;
using System.Reflection;

public class CInBossCrown : MonoBehaviour
{
    public int m_MaxHP;
    public int m_NowHP;
    public int NowHP { get { return m_NowHP; } set {m_NowHP = value;} }
    public int MaxHP { get { return m_MaxHP; } set {m_MaxHP = value;} }

    Animator m_Animator;
    SkeletonAnimation m_aniSkeleton;
    public GameObject m_objSkeleton;
    public GameObject m_objShotStart;
    Vector3 m_TempPos;
    float m_SkillTimer;
    float m_BlockUpTimer;
    Vector3 m_ShotOrig;
    Vector3 m_ShotGoal;
    float m_Timer;
    public enum emSTATE { CorENTER, CorGOOD, CorSLIGHT_INJURY, CorSERIOUS_INJURY, CorDIED, CorLEAVE }
    emSTATE m_State;
    CInBlock m_BlockTarget;
    Coroutine m_CurrentCoroutine;
    void Awake()
    {
        m_Animator = this.GetComponent<Animator>();
        m_TempPos = new Vector3();
        m_aniSkeleton = m_objSkeleton.GetComponent<SkeletonAnimation>();
        // Starts hidden; RunEnter must activate it first, since Unity will not start a coroutine
        // on an inactive object.
        this.gameObject.SetActive(false);

        m_ShotOrig = new Vector3();
        m_ShotGoal = new Vector3();
    }
    public void RunEnter()
    {
        m_TempPos.Set(2.5f, 13.0f, 0);
        this.transform.position = m_TempPos;

        this.gameObject.SetActive(true);
        m_State = emSTATE.CorENTER;
        NextState();
    }
    IEnumerator CorENTER()
    {
        m_Animator.Play("InBossCrownEnter");
        // Waiting a frame lets the Animator switch to the new state before the loop polls it;
        // otherwise the loop could end at once.
        yield return null;
        while(m_Animator.GetCurrentAnimatorStateInfo(0).IsName("InBossCrownEnter"))
            yield return null;

        m_TempPos.Set(2.5f, 5.0f, 0);
        this.transform.position = m_TempPos;
        yield return new WaitForSeconds(4.5f);
        m_NowHP = m_MaxHP;

        m_State = emSTATE.CorLEAVE;
        NextState();
    }
    IEnumerator CorLEAVE()
    {
        m_Animator.Play("InBossCrownLeave");
        yield return null;
        while(m_Animator.GetCurrentAnimatorStateInfo(0).IsName("InBossCrownLeave"))
            yield return null;

        yield return null;
        m_CurrentCoroutine = null;
        Destroy(this.gameObject);
    }
    protected void NextState()
    {
        string methodName = m_State.ToString();
        // Each state reached here needs a non-public instance IEnumerator method of the same name;
        // otherwise GetMethod returns null and mi.Invoke throws.
        MethodInfo mi = this.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic);
        m_CurrentCoroutine = StartCoroutine((IEnumerator)mi.Invoke(this, null));
    }
}
