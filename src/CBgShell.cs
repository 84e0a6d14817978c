/*
 * When it starts, places a background shell on a nine-column grid from its 1-based number. The
 * grid corner is offset by -4.5 moveSize in x and +5.5 moveSize in y from the shell's starting
 * position.
 */
using UnityEngine;



public class CBgShell : MonoBehaviour
{
    private int _num = 1;
    private bool _isDraw = true;
    private emBgShellPosition grid_index;

    public float moveSize = -1;

    public int Num
    {
        get { return _num; }
        set { _num = value; }
    }

    public bool isDraw
    {
        get { return _isDraw; }
        set { _isDraw = value; }
    }

    public emBgShellPosition Grid_index
    {
        get
        {
            return grid_index;
        }

        set
        {
            grid_index = value;
        }
    }

    // Use this for initialization
    void Start()
    {
        Vector3 smartPos = new Vector3(-1, -1, 0);

        smartPos.x = transform.position.x - moveSize * 4.5f;
        smartPos.y = moveSize * 5.5f + transform.position.y;

        int divNum = 9;
        int nCol;
        int nRow = 0;
        // Number n lands in column (n-1) mod 9 and row (n-1) div 9. For example, 9 gives column 8,
        // row 0; 10 gives column 0, row 1; 18 gives column 8, row 1.
        if (_num <= divNum)
        {
            nCol = _num - 1;
        }
        else
        {
            nCol = _num % divNum;
            if (nCol == 0)
            {
                nCol = divNum;
                nRow = _num / 9;
                nRow--;
            }
            else
            {
                nRow = _num / 9;
            }
            nCol--;
        }

        smartPos.x += nCol * moveSize;
        smartPos.y -= nRow * moveSize;

        gameObject.transform.position = smartPos;
    }
}
