/*
 * Holds per-level settings for the block rise, keyed by level: a cycle time, two layer counts, a
 * colour count and six colour weights. Awake fills the table once. It uses a built-in list of
 * twenty levels when no file manager exists, and otherwise the file manager's up-info rows.
 * GetBlockIndex looks up a level and hands its six weights to the probability selector to pick a
 * block index.
 */
using UnityEngine;
using System.Collections.Generic;

public class CInBlockUpTable : MonoBehaviour
{
    public static CInBlockUpTable m_Instance;
    public static CInBlockUpTable Instance { get { return m_Instance; } }

    /// <summary>
    /// One row of the table. The eleven-argument constructor always fills m_listPerColor with
    /// exactly six weights, which GetBlockIndex depends on.
    /// </summary>
    public class Element
    {
        public int m_Level;
        public float m_CycleTime;

        public int m_UpCntLayer1;
        public int m_UpCntLayer2;

        public int m_UseColorCnt;
        public List<int> m_listPerColor;

        public Element() { }
        public Element(int lev, float time, int upLayer1, int upLayer2, int useColor,
            int col1, int col2, int col3, int col4, int col5, int col6)
        {
            m_Level = lev;
            m_CycleTime = time;
            m_UpCntLayer1 = upLayer1;
            m_UpCntLayer2 = upLayer2;
            m_UseColorCnt = useColor;

            m_listPerColor = new List<int>();
            m_listPerColor.Add(col1);
            m_listPerColor.Add(col2);
            m_listPerColor.Add(col3);
            m_listPerColor.Add(col4);
            m_listPerColor.Add(col5);
            m_listPerColor.Add(col6);
        }
    }
    Dictionary<int, Element> m_DicData;
    /// <summary>
    /// Reused buffer for the six weights, so GetBlockIndex itself allocates nothing per call.
    /// </summary>
    int[] m_BlockIndexProb;

    void Awake()
    {
        m_Instance = this;

        m_BlockIndexProb = new int[6];
        m_DicData = new Dictionary<int, Element>();

        Init();
    }

    /// <summary>
    /// Dictionary.Add throws if a level appears twice. The rows must therefore have unique levels,
    /// and Init must not run a second time on the same dictionary, since Awake has already called
    /// it.
    /// </summary>
    public void Init()
    {
        if(SingletonNotCreate<CFileManger>.Instance == null)
        {
            // Built-in rows: levels 1-5 weight four colours at 25 each, levels 6-10 add a fifth,
            // and levels 11-20 use all six. Layer-2 counts start at level 11.
            Element e = new Element(1, 15, 6, 0, 4, 25, 25, 25, 25, 0, 0);
            m_DicData.Add(e.m_Level, e);
            e = new Element(2, 15, 6, 0, 4, 25, 25, 25, 25, 0, 0);
            m_DicData.Add(e.m_Level, e);
            e = new Element(3, 15, 6, 0, 4, 25, 25, 25, 25, 0, 0);
            m_DicData.Add(e.m_Level, e);
            e = new Element(4, 15, 6, 0, 4, 25, 25, 25, 25, 0, 0);
            m_DicData.Add(e.m_Level, e);
            e = new Element(5, 15, 6, 0, 4, 25, 25, 25, 25, 0, 0);
            m_DicData.Add(e.m_Level, e);

            e = new Element(6, 15, 7, 0, 5, 25, 25, 25, 25, 25, 0);
            m_DicData.Add(e.m_Level, e);
            e = new Element(7, 15, 7, 0, 5, 25, 25, 25, 25, 25, 0);
            m_DicData.Add(e.m_Level, e);
            e = new Element(8, 15, 7, 0, 5, 25, 25, 25, 25, 25, 0);
            m_DicData.Add(e.m_Level, e);
            e = new Element(9, 15, 7, 0, 5, 25, 25, 25, 25, 25, 0);
            m_DicData.Add(e.m_Level, e);
            e = new Element(10, 15, 7, 0, 5, 25, 25, 25, 25, 25, 0);
            m_DicData.Add(e.m_Level, e);

            e = new Element(11, 15, 6, 6, 6, 25, 25, 25, 25, 25, 25);
            m_DicData.Add(e.m_Level, e);
            e = new Element(12, 15, 6, 6, 6, 25, 25, 25, 25, 25, 25);
            m_DicData.Add(e.m_Level, e);
            e = new Element(13, 15, 6, 6, 6, 25, 25, 25, 25, 25, 25);
            m_DicData.Add(e.m_Level, e);
            e = new Element(14, 15, 6, 6, 6, 25, 25, 25, 25, 25, 25);
            m_DicData.Add(e.m_Level, e);
            e = new Element(15, 15, 6, 6, 6, 25, 25, 25, 25, 25, 25);
            m_DicData.Add(e.m_Level, e);

            e = new Element(16, 15, 7, 6, 6, 25, 25, 25, 25, 25, 25);
            m_DicData.Add(e.m_Level, e);
            e = new Element(17, 15, 7, 7, 6, 25, 25, 25, 25, 25, 25);
            m_DicData.Add(e.m_Level, e);
            e = new Element(18, 15, 7, 7, 6, 25, 25, 25, 25, 25, 25);
            m_DicData.Add(e.m_Level, e);
            e = new Element(19, 15, 7, 7, 6, 25, 25, 25, 25, 25, 25);
            m_DicData.Add(e.m_Level, e);
            e = new Element(20, 15, 7, 7, 6, 25, 25, 25, 25, 25, 25);
            m_DicData.Add(e.m_Level, e);


        }
        else
        {
            // Each file row maps field by field onto the constructor arguments and is keyed by its
            // m_nUpLevel.
            for (int i = 0; i < SingletonNotCreate<CFileManger>.Instance.listInfinityUpInfo.Count; ++i)
            {
                Element e = new Element(SingletonNotCreate<CFileManger>.Instance.listInfinityUpInfo[i].m_nUpLevel, SingletonNotCreate<CFileManger>.Instance.listInfinityUpInfo[i].m_fUpCycleTime, SingletonNotCreate<CFileManger>.Instance.listInfinityUpInfo[i].m_nUpLayer1, SingletonNotCreate<CFileManger>.Instance.listInfinityUpInfo[i].m_nUpLayer2, SingletonNotCreate<CFileManger>.Instance.listInfinityUpInfo[i].m_nUpUseColor
                    , SingletonNotCreate<CFileManger>.Instance.listInfinityUpInfo[i].m_nUpColor1, SingletonNotCreate<CFileManger>.Instance.listInfinityUpInfo[i].m_nUpColor2, SingletonNotCreate<CFileManger>.Instance.listInfinityUpInfo[i].m_nUpColor3, SingletonNotCreate<CFileManger>.Instance.listInfinityUpInfo[i].m_nUpColor4, SingletonNotCreate<CFileManger>.Instance.listInfinityUpInfo[i].m_nUpColor5, SingletonNotCreate<CFileManger>.Instance.listInfinityUpInfo[i].m_nUpColor6);
                m_DicData.Add(e.m_Level, e);
            }
        }
    }
    /// <summary>
    /// Returns null rather than throwing for an unknown level.
    /// </summary>
    public Element GetElement(int lev)
    {
        if (m_DicData.ContainsKey(lev) == false)
            return null;
        return m_DicData[lev];
    }
    public int GetBlockIndex(int lev)
    {
        Element e = GetElement(lev);
        // An unknown level returns 0 without consulting the selector.
        if (e == null)
            return 0;

        // Copies the level's six weights into the shared buffer. For built-in level 3 that is 25,
        // 25, 25, 25, 0, 0, so only the first four indices carry non-zero weight.
        for (int i = 0; i < m_BlockIndexProb.Length; i++)
            m_BlockIndexProb[i] = e.m_listPerColor[i];


        // The chosen index comes entirely from MyProbSelector.SelectorRelative, which receives the
        // filled buffer.
        return (Singleton<MyProbSelector>.Instance.SelectorRelative(m_BlockIndexProb));
    }
}
