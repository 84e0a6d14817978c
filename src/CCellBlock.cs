/*
 * Represents a coloured target cell on the board with its grid position, checks whether a block of
 * the same colour sits on it, and spawns pooled cell effects that follow it. Init must run before
 * getCenterPos, since it sets myTrans and the half size.
 */
using UnityEngine;

public class CCellBlock : MonoBehaviour
{

    public int nPosX = -1;

    public int nPosY = -1;

    private bool boldMatch;

    private emBlockColors _blockColor;

    private float _blockMoveSize = -1f;

    private float _blockHalfMoveSize = -1f;

    private Transform myTrans;

    private Vector2 _pos;


    GameObject objCelleffect;

    public int iMissionNum;

    public bool IsMatch()
    {
        RaycastHit2D hit;
        Vector2 startPos = new Vector2(transform.position.x + .005f, transform.position.y -.01f);

        // Short upward raycast on the play layer from just right of and below the cell's anchor. A
        // hit counts as a match only when it is tagged as a block and its colour equals this
        // cell's.
        hit = Physics2D.Raycast(startPos, Vector2.up, 0.005f, MyGameInfo.Instance.layerPlayMask);

        if (hit)
        {
            if (hit.transform.CompareTag(MyGameInfo.Instance.tagBlock))
            {
                return (hit.transform.GetComponent<CBlock>().BlockColor == this._blockColor) ? true : false;
            }
        }
  
        return false;
    }

    public bool bOldMatch
    {
        get
        {
            return boldMatch;
        }
        set
        {
            boldMatch = value;
        }
    }

    public emBlockColors BlockColor
    {
        get
        {
            return _blockColor;
        }
        set
        {
            _blockColor = value;
        }
    }

    public float BlockMoveSize
    {
        get
        {
            return _blockMoveSize;
        }
        set
        {
            _blockMoveSize = value;
            // The half size is kept in step so the centre offsets in Init and getCenterPos use
            // moveSize / 2.
            _blockHalfMoveSize = value / 2f;
        }
    }

    public Vector2 Pos
    {
        get
        {
            return _pos;
        }
        set
        {
            _pos = value;
        }
    }

    public void Init(int _posX, int _posY, int _iColor, Vector2 _vecPos)
    {
        nPosX = _posX;
        nPosY = _posY;

        bOldMatch = false;

        BlockColor = (emBlockColors)_iColor;
        BlockMoveSize = MyGameInfo.Instance.moveSize;
        myTrans = transform;

        // Pos is the cell centre: half a cell right of and half a cell below the given corner.
        Pos = _vecPos + new Vector2(_blockHalfMoveSize, -_blockHalfMoveSize);


        // Four effects are spawned at the cell position, each set to follow this transform;
        // objCelleffect ends up holding only the last one.
        for (int i = 0; i < 4; i++)
        {
            MakeCellEffect(gameObject.transform.position);
        }
    }

    public bool SetMissionNum(emBlockColors _blockColor, int _missionNum)
    {
        if (BlockColor == _blockColor)
        {
            iMissionNum = _missionNum;
            return true;
        }
        return false;
    }

    public Vector3 getCenterPos()
    {
        return myTrans.position + new Vector3(_blockHalfMoveSize, -_blockHalfMoveSize, 0);
    }


   public void MakeCellEffect(Vector3 fromVec)
    {
      objCelleffect =  CPoolManager.Instance.Spawn(PoolType.CellEffect, fromVec);
       CCellEffect trail =  objCelleffect.GetComponent<CCellEffect>();

        trail.Init(gameObject.transform);

    }

}
