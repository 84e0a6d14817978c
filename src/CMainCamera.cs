using UnityEngine;



public class CMainCamera : MonoBehaviour 
{
    public Vector2      m_GridGap;
    public int          m_GridLineCnt;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    private void OnDrawGizmos()
    {
        // 카메라를 지나는 x,y,z 축 표시
        Gizmos.color = new Color(1.0f, 0, 0);
        Gizmos.DrawLine(new Vector3(-1000, 0, 0), new Vector3(1000, 0, 0));

        Gizmos.color = new Color(0, 1.0f, 0);
        Gizmos.DrawLine(new Vector3(0, -1000, 0), new Vector3(0, 1000, 0));

        Gizmos.color = new Color(0, 0, 1.0f);
        Gizmos.DrawLine(new Vector3(0, 0, -1000), new Vector3(0, 0, 1000));

        // 카메라에 있는 그리드 영역 표시
        Gizmos.color = new Color(1.0f, 1.0f, 0);

        Vector3 v3GridAll = new Vector3(m_GridGap.x * m_GridLineCnt, m_GridGap.y * m_GridLineCnt, 0);
        Vector3 v3GridPivot = new Vector3((m_GridGap.x * m_GridLineCnt) / 2, (m_GridGap.y * m_GridLineCnt) / 2, 0);

        // Draws m_GridLineCnt + 1 lines in each direction and skips any line that falls exactly on
        // 0, where an axis line already runs. With gap 1 and count 4, the lines sit at -2, -1, 1
        // and 2.
        for (int idx = 0; idx < (m_GridLineCnt + 1); ++idx)
        {
            if ((m_GridGap.y * idx) - (v3GridPivot.y) != 0)
            {
                Gizmos.DrawLine(new Vector3(-v3GridPivot.x, (m_GridGap.y * idx) - v3GridPivot.y, 0),
                                            new Vector3(v3GridPivot.x, (m_GridGap.y * idx) - v3GridPivot.y, 0));
            }

            if ((m_GridGap.x * idx) - (v3GridPivot.x) != 0)
            {
                Gizmos.DrawLine(new Vector3((m_GridGap.x * idx) - v3GridPivot.x, v3GridPivot.y, 0),
                new Vector3((m_GridGap.x * idx) - v3GridPivot.x, -v3GridPivot.y, 0));
            }

        }
    }

}
