/*
 * Animates one projectile. After an optional delay spent spinning in place, it flies straight to a
 * goal at constant speed and deals its damage to the boss manager on arrival. It then plays an
 * explosion sprite sequence at double scale and hands itself back to the shot pool. SetShot resets
 * the per-shot state and restarts the single coroutine, so a pooled instance can be reused.
 */
using UnityEngine;
using System.Collections;

public class CInBlockShot : MonoBehaviour
{
    public float m_fDelayTime;
    public CInBlockBossDamage m_scrBlockDamage;

    Vector3 m_PosOrig;
    Vector3 m_PosEnd;
    Vector3 m_PosNow;
    Vector3 m_PosDir;
    public float m_MovSpeed;
    public float m_RotSpeed;
    public SpriteRenderer m_SrImage;
    public Sprite[] m_SprBlockExplode;
    public int m_AP;
    float m_Timer;
    int m_FrameIdx;
    Vector3 m_Scale;
    Vector3 m_Normal;
    void Awake()
    {
        m_PosOrig = new Vector3();
        m_PosEnd = new Vector3();
        m_PosNow = new Vector3();
        m_PosDir = new Vector3();
        m_Scale = new Vector3();
        m_Normal = new Vector3();
    }
    public void SetShot(Sprite sprite, Vector3 orig, Vector3 goal, float fDelayTime)
    {
        m_fDelayTime = fDelayTime;
        this.transform.position = orig;
        m_Scale.Set(1,1,1);
        m_SrImage.transform.localScale = m_Scale;
        m_PosEnd = goal;
        m_SrImage.sprite = sprite;
        m_Timer = 0.0f;
        m_FrameIdx = 0;
        StopAllCoroutines();
        StartCoroutine(CorShotting());
    }
    IEnumerator CorShotting()
    {
        while(m_fDelayTime > 0.0f)
        {
            m_fDelayTime -= Time.deltaTime;
            this.transform.Rotate(0,0,m_RotSpeed*Time.deltaTime);
            yield return null;
        }
        m_PosOrig = this.transform.position;
        m_PosNow = this.transform.position;
        m_PosDir = m_PosEnd - m_PosOrig;
        m_Normal = Vector3.Normalize(m_PosDir);
        // Squared lengths are compared so no square root is needed, and the order matches that of
        // true distances. If orig equals goal, both values are 0 and the shot arrives on its first
        // step.
        float dist = Vector3.SqrMagnitude(m_PosEnd - m_PosOrig);
        float movedDist = 0.0f;
        bool isArrived = false;
        yield return null;
        while(isArrived == false)
        {
            m_PosDir = m_Normal * m_MovSpeed * Time.deltaTime;
            m_PosNow += m_PosDir;
            this.transform.position = m_PosNow;
            this.transform.Rotate(0,0,m_RotSpeed*Time.deltaTime);
            movedDist = Vector3.SqrMagnitude(m_PosNow - m_PosOrig);
            // The last step can overshoot the goal; the position is snapped to m_PosEnd once the
            // loop ends.
            if(movedDist >= dist)
            { 
                isArrived = true;
                m_SrImage.sprite = m_SprBlockExplode[0];
                CInBossManager.Instance.ApplyDamage(m_AP);
                CInBlockShotPool.Instance.CreateDamagePoint(m_AP, new Vector3(this.transform.position.x + 0.36f,this.transform.position.y + 0.36f,0.0f));
            }
            yield return null;
        }

        
        m_Timer = 0.0f;
        m_FrameIdx = 1;
        this.transform.position = m_PosEnd;
        yield return null;


        
        m_Scale.Set(2,2,2);
        m_SrImage.transform.localScale = m_Scale;
        // Frames from index 1 advance at most once per rendered frame, and only once more than
        // 0.02 s has built up; at 60 fps (about 0.0167 s per frame) that is every second frame.
        while(m_FrameIdx < m_SprBlockExplode.Length)
        {
            m_Timer += Time.deltaTime;
            if(m_Timer > 0.02f)
            {
                m_Timer = 0.0f;
                m_SrImage.sprite = m_SprBlockExplode[m_FrameIdx];
                m_FrameIdx ++;
            }
            yield return null;
        }

        CInBlockShotPool.Instance.Remove(this);
    }
}
