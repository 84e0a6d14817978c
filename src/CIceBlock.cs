/*
 * An ice tile that stores its cell centre and keeps calling MakeIceEffect in bursts while its
 * parent layer is not chocolate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class CIceBlock : MonoBehaviour
{
    bool boldMatch = false;
    Transform myTrans = null;
    public CLayer parentBlock = null;
    private UnityEngine.Vector2 _pos;
    GameObject objIceEffect;


    public int iMissionNum = 0;

    #region PROPERTY

    /// <summary>
    /// Both stay -1 until Init sets them from moveSize.
    /// </summary>
    float _blockMoveSize = -1;
    float _blockHalfMoveSize = -1;
    public float BlockMoveSize
    {
        get { return _blockMoveSize; }
        set
        {
            _blockMoveSize = value;
            _blockHalfMoveSize = value / 2;
        }
    }
    public Vector2 Pos
    {
        get { return _pos; }
        set { _pos = value; }
    }

    #endregion


    public void Init(Vector2 _vecPos)
    {
        BlockMoveSize = Singleton<MyGameInfo>.Instance.moveSize;
        myTrans = transform;
        // Offsets the corner by half a cell to get the centre: with moveSize 1, (2, -3) becomes
        // (2.5, -3.5).
        Pos = _vecPos + new Vector2(_blockHalfMoveSize, -_blockHalfMoveSize);
        StartCoroutine(CorEffectManager());
    }



    public Vector3 getCenterPos()
    {
        return myTrans.position + new Vector3(_blockHalfMoveSize, -_blockHalfMoveSize, 0);
    }

    public IEnumerator CorEffectManager()
    {
        yield return new WaitForSeconds(1f);
        // After 1 s the loop repeats forever: three effects 0.2 s apart, skipped on chocolate,
        // then a random 3–5 s pause.
        while (true)
        {
            if (parentBlock == null || parentBlock.emLayer2Kind != emBlockLayer2Kind.emBlockLayer2Kind_ChoCo)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (gameObject != null)
                    {
                        MakeIceEffect(gameObject.transform.position);
                        yield return new WaitForSeconds(0.2f);
                    }
                }
            }

            yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 5f));
        }
    }


    public void MakeIceEffect(Vector3 fromVec)
    {
    }

    public void OnDestroy()
    {
        StopCoroutine(CorEffectManager());
    }
}
