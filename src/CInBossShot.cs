/*
 * Moves one projectile in a straight line to a goal point, then sets the block on a given tile to
 * a given block index. After that it plays an explosion sprite sequence and destroys itself.
 * SetShot stores the targets and starts the CorShotting coroutine, which does all the work.
 */
using UnityEngine;
using System.Collections;

public class CInBossShot : MonoBehaviour
{
    private Vector3 m_PosOrig;
    private Vector3 m_PosEnd;
    private Vector3 m_PosNow;
    private Vector3 m_PosDir;
    private Vector3 m_Normal;

    public float m_MovSpeed;
    public float m_RotSpeed;

    public SpriteRenderer m_SrImage;
    public Sprite[] m_SprExplode;

    private int m_TileIdx;
    private int m_BlockIdx;

    private void Awake()
    {
        m_PosOrig = new Vector3();
        m_PosEnd = new Vector3();
        m_PosNow = new Vector3();
        m_PosDir = new Vector3();
        m_Normal = new Vector3();
    }

    public void SetShot(int tileIdx, int blockIdx, Vector3 orig, Vector3 goal)
    {
        m_TileIdx = tileIdx;
        m_BlockIdx = blockIdx;
        transform.position = orig;
        m_PosEnd = goal;
        m_SrImage.sprite = m_SprExplode[0];

        StartCoroutine(CorShotting());
    }

    /// <summary>
    /// Distances are compared as squared magnitudes on both sides, so no square root is needed. The
    /// shot arrives on the first frame its squared travel reaches or passes the squared length; for
    /// example, a goal 5 units away at speed 10 arrives after about half a second.
    /// </summary>
    private IEnumerator CorShotting()
    {
        m_PosOrig = transform.position;
        m_PosNow = transform.position;
        float dist = Vector3.SqrMagnitude(m_PosEnd - m_PosOrig);

        m_PosDir = m_PosEnd - m_PosOrig;
        m_Normal = Vector3.Normalize(m_PosDir);

        float movedDist = 0;

        bool isArrived = false;

        yield return null;
        while(!isArrived)
        {
            m_PosDir = m_Normal * m_MovSpeed * Time.deltaTime;
            m_PosNow += m_PosDir;
            transform.position = m_PosNow;
            transform.Rotate(0, 0, m_RotSpeed * Time.deltaTime);
            movedDist = Vector3.SqrMagnitude(m_PosNow - m_PosOrig);

            if(movedDist >= dist)
            {
                isArrived = true;
                m_SrImage.sprite = m_SprExplode[0];

                // 부딪힌 애들 블럭 타입 바꾸기
                CInBlock block = CInBlockManager.Instance.GetBlockFromTileIndex(m_TileIdx);
                if (block != null)
                {
                    block.SetIndex(m_BlockIdx);
                }
            }
            yield return null;
        }

        // Explosion frames start at index 1, because index 0 is already showing, and advance one
        // frame each time more than 0.02 seconds have built up. The object is destroyed after the
        // last frame.
        float timer = 0;
        int frameIdx = 1;
        transform.position = m_PosEnd;

        yield return null;
        while(frameIdx < m_SprExplode.Length)
        {
            timer += Time.deltaTime;

            if(timer > .02f)
            {
                timer = 0;
                m_SrImage.sprite = m_SprExplode[frameIdx];
                ++frameIdx;
            }

            yield return null;
        }

        Destroy(gameObject);
    }
}
