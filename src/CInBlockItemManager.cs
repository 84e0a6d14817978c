/*
 * Runs the two item effects as timed sequences on pooled objects. The row-clearing effect shows a
 * marker on each listed row, fires beams, forces blocks on those rows into the GOOD state, and
 * hides the markers about one second after it starts. The placement effect plays a short ready
 * animation and then sets m_IsOneTonRegister. The flag stays set until ExecuteOneTonDown clears it
 * and activates the drop object. IsRuning combines all of these so that the HUD refuses a new item
 * while any effect is still in progress.
 */
using UnityEngine;
using System.Collections;

public class CInBlockItemManager : MonoBehaviour {

    public static CInBlockItemManager m_Instance = null; // 메니져 인스턴스.
    public static CInBlockItemManager Instance
    {
        get
        {
            return m_Instance;
        }
    }

    private GameObject m_preButterFly;
    private GameObject[] m_objButterFlys;
    private GameObject m_preButterFlyBeam;

    private GameObject m_preOneTon;
    private GameObject m_objOneTonRegister;
    private GameObject m_objOneTonDown;

    private Vector3 m_TempPos;

    /// <summary>
    /// Row indices that the row-clearing effect covers; each row gets one pooled marker, and its
    /// world y is 0.72 × row + 0.36 (row 0 at 0.36, row 17 at 12.6).
    /// </summary>
    private int[] m_ButterFlyHeight = { 0, 1, 2, 3, 4, 5, 7, 9, 11, 13, 15, 17 };

    /// <summary>
    /// Stays true from the end of the ready animation until ExecuteOneTonDown, which keeps IsRuning
    /// true during that gap.
    /// </summary>
    public bool m_IsOneTonRegister;

    private Coroutine m_ButterFlyCoroutine;
    private Coroutine m_OneTonRegCoroutine;
    // Use this for initialization

    void Awake()
    {
        // 인스턴스 할당.
        m_Instance = this;

        m_TempPos = new Vector3();

        m_preButterFly = Resources.Load("Prefabs/InfinityScene/Item/InItemButterFly") as GameObject;
        // One marker per listed row is created once here and only shown or hidden later.
        m_objButterFlys = new GameObject[m_ButterFlyHeight.Length];
        for(int i = 0; i < m_ButterFlyHeight.Length; ++i)
        {
            m_objButterFlys[i] = Instantiate<GameObject>(m_preButterFly);
            m_objButterFlys[i].transform.SetParent(gameObject.transform);
            m_objButterFlys[i].SetActive(false);
            m_TempPos.Set(-2.0f, 0.72f * m_ButterFlyHeight[i] + 0.36f, 0.0f);
            m_objButterFlys[i].transform.position = m_TempPos;
        }

        m_preButterFlyBeam = Resources.Load("Prefabs/InfinityScene/Item/rightEx") as GameObject;


        m_preOneTon = Resources.Load("Prefabs/InfinityScene/Item/InItemOneTon") as GameObject;
        m_objOneTonRegister = Instantiate(m_preOneTon);
        m_objOneTonRegister.transform.SetParent(gameObject.transform);
        m_objOneTonRegister.SetActive(false);
        m_objOneTonDown = Instantiate(m_preOneTon);
        m_objOneTonDown.transform.SetParent(gameObject.transform);
        m_objOneTonDown.SetActive(false);
    }

    /// <summary>
    /// True while the row-clearing sequence runs, while either placement object is active, or while
    /// a placement waits for its drop.
    /// </summary>
    public bool IsRuning()
    {
        if (m_ButterFlyCoroutine != null)
            return true;

        if(m_objOneTonRegister.gameObject.activeSelf)
            return true;

        if(m_objOneTonDown.gameObject.activeSelf)
            return true;

        if (m_IsOneTonRegister)
            return true;

        return false;
    }

    public void ExecuteButterFly()
    {
        // A second call while a run is in progress is ignored; the handle is cleared only at the
        // end of the sequence.
        if (m_ButterFlyCoroutine != null)
            return;
        m_ButterFlyCoroutine = StartCoroutine(CorButterFlyProcess());
    }

    public void ExecuteOneTonReg()
    {
        if (m_OneTonRegCoroutine != null)
            return;
        m_OneTonRegCoroutine = StartCoroutine(CorOneTonProcess());
    }

    /// <summary>
    /// Clears the waiting flag first; from then on IsRuning stays true only while the drop object
    /// remains active.
    /// </summary>
    public void ExecuteOneTonDown()
    {
        m_IsOneTonRegister = false;
        m_objOneTonDown.SetActive(true);
        m_objOneTonDown.GetComponent<CInBlockOneTon>().SetRunDown();
    }

    public bool IsOneTonDown()
    {
        return m_objOneTonDown.activeSelf;
    }

    IEnumerator CorButterFlyProcess()
    {
        for (int i = 0; i < m_ButterFlyHeight.Length; ++i)
        {
            m_objButterFlys[i].SetActive(true);
            m_objButterFlys[i].GetComponent<Animator>().Play("InItemButterFlyEnter");
        }

        // Timeline: markers enter, beams appear at 0.25 s, rows are forced at 0.5 s, markers hide
        // at 1.0 s.
        yield return new WaitForSeconds(0.25f);

        for (int i = 0; i < m_ButterFlyHeight.Length; ++i)
        {
            GameObject beam = Instantiate<GameObject>(m_preButterFlyBeam);
            beam.transform.SetParent(gameObject.transform);
            m_TempPos.Set(-2.0f, 0.72f * m_ButterFlyHeight[i] + 0.36f, 0.0f);
            beam.transform.position = m_TempPos;
        }


        yield return new WaitForSeconds(0.25f);

        for (int i = 0; i < m_ButterFlyHeight.Length; ++i)
        {
            // Each listed row is passed as a layer along with the fixed argument 6.
            CInBlockManager.Instance.ForceNextStateLayer(CInBlock.emSTATE.CorGOOD, m_ButterFlyHeight[i], 6);
        }


        yield return new WaitForSeconds(0.5f);


        for (int i = 0; i < m_ButterFlyHeight.Length; ++i)
        {
            m_objButterFlys[i].SetActive(false);
        }
        m_ButterFlyCoroutine = null;
    }

    IEnumerator CorOneTonProcess()
    {
        m_TempPos.Set(6.0f, 3.5f, 0.0f);
        m_objOneTonRegister.transform.position = m_TempPos;
        m_objOneTonRegister.SetActive(true);
        m_objOneTonRegister.GetComponent<Animator>().Play("InItemOneTonReady");

        yield return new WaitForSeconds(0.5f);

        m_objOneTonRegister.SetActive(false);
        m_objOneTonRegister.transform.position = Vector3.zero;
        // The handle is cleared before the flag is set, so a new placement can start only after
        // the drop has cleared m_IsOneTonRegister, since the HUD checks IsRuning first.
        m_OneTonRegCoroutine = null;
        m_IsOneTonRegister = true;
    }
}
