/*
 * Stores one int per cell of a block grid 7 cells wide and 18 tall, in row-major order (index = x
 * + y*7), along with each cell's world position at 0.72 units per cell. The arrays are created in
 * Start, so other scripts should only read or write through Instance after that.
 */
using UnityEngine;

public class CInBlockTile : MonoBehaviour
{
    public static CInBlockTile m_Instance = null;
    public static CInBlockTile Instance { get { return m_Instance; } }

    int[] m_TileIndex;
    Vector3[] m_TilePositon;
    Rect[] m_TileRect;
    void Awake()
    {
        m_Instance = this;
    }
    void Start()
    {
        m_TileIndex = new int[126];
        m_TilePositon = new Vector3[126];
        m_TileRect = new Rect[126];

        for (int x = 0; x < 7; x++)
        {
            for (int y = 0; y < 18; y++)
            {
                // Example: cell (3,2) is index 17, at position (2.16, 1.44, 0).
                m_TilePositon[x + y * 7].Set(x * 0.72f, y * 0.72f, 0);
            }
        }
    }
    public void SetIndex(int x, int y, int val)
    {
        if (x < 0 || y < 0)
            return;
        if (x >= 7 || y >= 18)
            return;

        SetIndex(x + y * 7, val);
    }
    public void SetIndex(int idx, int val)
    {
        if (idx >= m_TileIndex.Length)
            return;
        if (idx < 0)
            return;

        m_TileIndex[idx] = val;
    }

    public int GetIndex(int x, int y)
    {
        if (x < 0 || y < 0)
            return -1;
        if (x >= 7 || y >= 18)
            return -1;

        return GetIndex(x + y * 7);
    }
    public int GetIndex(int idx)
    {
        if (idx >= m_TileIndex.Length)
            return -1;
        if (idx < 0)
            return -1;

        return m_TileIndex[idx];
    }
    public int GetIndex(Vector3 v)
    {
        // The cast truncates toward zero: x = 1.5 gives 2.08, so column 2.
        int x = (int)(v.x / 0.72f);
        int y = (int)(v.y / 0.72f);
        return GetIndex(x, y);
    }

    public Vector3 GetTilePosition(int x, int y)
    {
        return m_TilePositon[x + y * 7];
    }
    public float GetExistBlockHeight(int x)
    {
        // Returns the top edge of the highest cell holding a value above 0. If row 4 is the
        // highest, the result is 5 * 0.72 = 3.6; an empty or out-of-range column gives 0.
        float ret = 0.0f;
        for (int y = 0; y < 18; y++)
        {
            if (GetIndex(x, y) > 0)
                ret = (y + 1) * 0.72f;
        }
        return ret;
    }
}
