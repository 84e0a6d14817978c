/*
 * Drives a boss storm skill: Fly sends this object to a target CBlock, and on arrival
 * CorActionEffect shuffles the blocks in the 3x3 neighbourhood around that block before the object
 * destroys itself. CorFly stores the target in _scrCurrentBlock, which CorActionEffect then reads
 * for both the world centre and the grid coordinates, so the flight must set it first. Cells that
 * are off the board, hold a block maker or honey block, or have no block are left out. The rest
 * are paired up, and each block is told through ShowStormEffect where it moves.
 */
using UnityEngine;
using System.Collections;

public class CBossSkillStorm : MonoBehaviour
{

    /// <summary>
    /// Effect object switched on for the fAniTime window of the shuffle and off again afterwards.
    /// </summary>
    public GameObject m_objStormEffect;

    private Transform myTran;

    private Animator myAni;

    [SerializeField]
    private Vector3 toVec = Vector3.zero;

    public emFlyType emType;

    public emFlyItemState State;

    /// <summary>
    /// Set in Start. CorFly waits on it because Fly may run on a freshly instantiated object before
    /// Unity has called Start, when myAni is not yet assigned.
    /// </summary>
    private bool isCreated;

    /// <summary>
    /// Seconds CorActionEffect holds before hiding m_objStormEffect, leaving the ShowStormEffect
    /// animations time to play.
    /// </summary>
    private float fAniTime = 2.5f;

    [HideInInspector]
    public bool isMBossUsing;

    private CBlock _scrCurrentBlock;

    // Use this for initialization
    void Start()
    {
        myTran = transform;

        myAni = GetComponent<Animator>();

        isCreated = true;
    }

    public void Fly(CBlock block)
    {
        StartCoroutine(CorFly(block));
    }

    IEnumerator CorFly(CBlock block)
    {
        // A null target ends the coroutine before any state changes, so nothing plays and the
        // object is not destroyed.
        if (block == null)
            yield break;
        _scrCurrentBlock = block;


        while (!isCreated)
            yield return 0;

        if (myTran == null)
            myTran = transform;

        State = emFlyItemState.emFlyItemStateFlying;

        toVec = block.transform.position;

        float speed = 10f;

        float offset = 0.2f;

        CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.SE_Storm_skill);

        myAni.SetInteger(MyGameInfo.Instance.aniState, 1);

        toVec = block.myTrans.position;

        Vector3 dir = Vector3.zero;
        Vector3 beforDir = Vector3.zero;
        float distance = 0;

        bool isFirst = true;

        dir = toVec - myTran.position;
        distance = dir.magnitude;

        // Longer trips move faster, except for the ghost type: base 10, plus 2 beyond 3 units and
        // 1 more beyond 5, so a 6-unit flight runs at 13 units per second.
        if (emType != emFlyType.emFlyTypeGhost)
        {
            if (distance > 3.0f)
                speed += 2;
            if (distance > 5.0f)
                speed += 1;
        }

        dir.Normalize();

        float loopTime = 0f;
        while (true)
        {
            if (myTran == null)
                break;

            dir = toVec - myTran.position;
            distance = dir.magnitude;
            dir.Normalize();

            if (isFirst)
            {
                isFirst = false;
                beforDir = dir;
            }

            // Arrival is being within offset (0.2) of the target, or the normalized direction
            // differing from the last frame, which happens when a step overshoots and the
            // direction flips; either way the position snaps to toVec.
            if (distance <= offset || beforDir != dir)
            {
                myTran.position = toVec;
                // Animator state 2 marks arrival (1 was set for flight); the coroutine waits for
                // the whole shuffle before going idle and destroying the object.
                myAni.SetInteger(MyGameInfo.Instance.aniState, 2);
                yield return StartCoroutine(CorActionEffect());
                State = emFlyItemState.emFlyItemStateIdle;
                Destroy(gameObject);
            }
            else
            {
                if (myTran == null)
                    break;
                myTran.position += (dir * speed * Time.deltaTime);
                beforDir = dir;
            }
            yield return new WaitForEndOfFrame();
        }
        yield return 0;
    }

    IEnumerator CorActionEffect()
    {
        m_objStormEffect.SetActive(true);

        int nCount = 0;

        Vector3 centerVec = new Vector3(_scrCurrentBlock.myTrans.position.x, _scrCurrentBlock.myTrans.position.y, 0);

        // World positions of the 3x3 cells, row by row from top to bottom and left to right,
        // spaced moveSize apart; index 4 is the centre.
        Vector3[] vecs = new Vector3[] {

            new Vector3(centerVec.x - MyGameInfo.Instance.moveSize, centerVec.y + MyGameInfo.Instance.moveSize, 0), new Vector3(centerVec.x, centerVec.y + MyGameInfo.Instance.moveSize, 0), new Vector3(centerVec.x + MyGameInfo.Instance.moveSize, centerVec.y + MyGameInfo.Instance.moveSize, 0),

            new Vector3(centerVec.x - MyGameInfo.Instance.moveSize, centerVec.y, 0), new Vector3(centerVec.x, centerVec.y, 0), new Vector3(centerVec.x + MyGameInfo.Instance.moveSize, centerVec.y, 0),

            new Vector3(centerVec.x - MyGameInfo.Instance.moveSize, centerVec.y - MyGameInfo.Instance.moveSize, 0), new Vector3(centerVec.x, centerVec.y - MyGameInfo.Instance.moveSize, 0), new Vector3(centerVec.x + MyGameInfo.Instance.moveSize, centerVec.y - MyGameInfo.Instance.moveSize, 0)
        };

        // Grid coordinates of the same nine cells in the same order: grid row m_nY-1 pairs with
        // the world row at y + moveSize, so grid Y grows downward on screen.
        Vector3[] vecsXY = new Vector3[] {

            new Vector3(_scrCurrentBlock.m_nX-1, _scrCurrentBlock.m_nY-1, 0), new Vector3(_scrCurrentBlock.m_nX, _scrCurrentBlock.m_nY-1, 0), new Vector3(_scrCurrentBlock.m_nX+1, _scrCurrentBlock.m_nY-1, 0),

            new Vector3(_scrCurrentBlock.m_nX-1, _scrCurrentBlock.m_nY, 0), new Vector3(_scrCurrentBlock.m_nX, _scrCurrentBlock.m_nY, 0), new Vector3(_scrCurrentBlock.m_nX+1, _scrCurrentBlock.m_nY, 0),

            new Vector3(_scrCurrentBlock.m_nX-1, _scrCurrentBlock.m_nY+1, 0), new Vector3(_scrCurrentBlock.m_nX, _scrCurrentBlock.m_nY+1, 0), new Vector3(_scrCurrentBlock.m_nX+1, _scrCurrentBlock.m_nY+1, 0)
        };

        // Per-cell weights: 100 means available, 0 means excluded. nBeforePres keeps the exclusion
        // mask intact for the final loop, while nPres is used up by the pairing.
        int[] nBeforePres = new int[] { 100, 100, 100, 100, 100, 100, 100, 100, 100 };
        int[] nPres = new int[] { 100, 100, 100, 100, 100, 100, 100, 100, 100 };

        int[] nResults = new int[nPres.Length];

        // 범위이탈
        nCount = 0;
        for (int y = 0; y < 3; y++)
        {
            for (int x = 0; x < 3; x++)
            {
                // The out-of-range test comes first so the short-circuit keeps m_slots from being
                // indexed outside the board.
                if (CSlotManager.Instance.OutOfRangeSlots(_scrCurrentBlock.m_nX - 1 + x, _scrCurrentBlock.m_nY - 1 + y) ||
                 CSlotManager.Instance.m_slots[_scrCurrentBlock.m_nX - 1 + x, _scrCurrentBlock.m_nY - 1 + y].m_scrBlockMake != null ||
                 CSlotManager.Instance.m_slots[_scrCurrentBlock.m_nX - 1 + x, _scrCurrentBlock.m_nY - 1 + y].m_scrHoneyBlock != null ||
                 CSlotManager.Instance.m_slots[_scrCurrentBlock.m_nX - 1 + x, _scrCurrentBlock.m_nY - 1 + y].m_scrBlock == null
                    )
                {
                    nBeforePres[nCount] = 0;
                    nPres[nCount] = 0;
                }
                nResults[nCount] = 0;
                nCount++;
            }
        }


        // 치환작업
        nCount = 0;
        int nTmp = 0;

        for (int y = 0; y < 3; y++)
        {
            for (int x = 0; x < 3; x++)
            {
                // 값이 없으면 이라면
                if (nPres[nCount] == 100)
                {
                    // The cell zeroes its own weight before drawing.
                    nPres[nCount] = 0;
                    nTmp = MyProbSelector.Instance.SelectorRelative(nPres);
                    // With nothing left to pair with, the cell maps to itself and stays in place.
                    if (nTmp == -1)
                    {
                        // 값을 못 받아왔을때, 같은 숫자를 넣어준다.
                        nResults[nCount] = nCount;
                        break;
                    }
                    nResults[nCount] = nTmp;

                    // Writes the reverse mapping so the two cells trade places.
                    nResults[nResults[nCount]] = nCount;

                    nPres[nResults[nCount]] = 0;
                }

                nCount++;
            }
        }

        // 블럭 섞기
        CBlock tmpBlock = null;
        CSlot slot = null;

        for (int i = 0; i < nResults.Length; i++)
        {

            if (CSlotManager.Instance.OutOfRangeSlots((int)vecsXY[i].x, (int)vecsXY[i].y))
                continue;
            slot = CSlotManager.Instance.m_slots[(int)vecsXY[i].x, (int)vecsXY[i].y];
            tmpBlock = slot.m_scrBlock;

            // Excluded cells and empty slots are skipped. ShowStormEffect receives the block's own
            // cell position, the storm centre and the cell position it is swapped to.
            if (tmpBlock == null || slot.m_scrBlockMake != null || slot.m_scrHoneyBlock != null || nBeforePres[i] == 0)
                continue;

            tmpBlock.ShowStormEffect(vecs[i], _scrCurrentBlock.myTrans.position, vecs[nResults[i]]);
        }

        yield return new WaitForSeconds(fAniTime);

        m_objStormEffect.SetActive(false);
    }
}
