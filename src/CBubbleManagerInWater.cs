/*
 * Plays random rising-bubble effects in the water part of a stage from a fixed pool of effect
 * objects. Awake builds the pool, and ActionBubbleAnimation starts CorLoop when the stage has a
 * nonzero water start row. Every three seconds CorLoop places up to four bubbles on slots without
 * a background layer, telling each how far to rise. CorDestroy hides the pool and stops the loop.
 */
using UnityEngine;
using System.Collections;

public class CBubbleManagerInWater : MonoBehaviour {

    public Transform m_traLayerPool;

    [SerializeField]
    private Transform[] _traBubbleEffect;

    private Transform _tmpTra = null;

    /// <summary>
    /// Pool size; when every effect is active, a spawn attempt is skipped.
    /// </summary>
    public int m_nMaxBubbleObj = 8;
    /// <summary>
    /// Collisions a bubble takes before CBubbleEndCheck hides it.
    /// </summary>
    public int m_nMaxBubble = 3;

    void Awake()
    {
        _traBubbleEffect = new Transform[m_nMaxBubbleObj];
        for (int a = 0; a < _traBubbleEffect.Length; a++)
        {
            _traBubbleEffect[a] = (Transform)Instantiate(SingletonNotCreate<CPreFabManager>.Instance.m_preBubbleEffect);
            _traBubbleEffect[a].parent = m_traLayerPool;
        }
    }

    public void ActionBubbleAnimation()
    {
        if (MyGameInfo.mcd_playInfo.m_nWaterStartY == 0)
            return;
        StartCoroutine(CorLoop());
    }

    IEnumerator CorLoop()
    {
        for (int i=0;i < _traBubbleEffect.Length; i++)
        {
            _traBubbleEffect[i].gameObject.SetActive(false);
        }

        while (true)
        {
            yield return new WaitForSeconds(3f);
            // Integer Random.Range excludes the max, so each tick makes 1 to 4 attempts, and y
            // runs from two rows below the water start up to BaseY - 1.
            int nLoopCount = UnityEngine.Random.Range(1, 5);
            for (int i=0;i< nLoopCount; i++)
            {
                int x = UnityEngine.Random.Range(0, MyGameInfo.mcd_playInfo.m_nBaseX);
                int y = UnityEngine.Random.Range(MyGameInfo.mcd_playInfo.m_nWaterStartY + 2, MyGameInfo.mcd_playInfo.m_nBaseY) ;

                _tmpTra = null;
                if (SingletonNotCreate<CSlotManager>.Instance.m_slots[x,y].m_scrBgLayer1 == null)
                {   
                    _tmpTra = GetUnActiveBubbleEffect();
                    if (_tmpTra == null)
                        continue;
                    if (MyGameInfo.mcd_playInfo.m_nNewStageType == 2)
                    {  
                        // Centres the bubble in the slot; stage type 2 adds the rail offset to Y.
                        _tmpTra.position = new Vector3(SingletonNotCreate<CSlotManager>.Instance.m_slots[x, y].m_vecPos.x  + MyGameInfo.Instance.moveHalfSize, SingletonNotCreate<CSlotManager>.Instance.m_slots[x, y].m_vecPos.y   - MyGameInfo.Instance.moveHalfSize + CRailController.OFFSET_Y_RAIL, 0);
                    }
                    else
                    {
                        _tmpTra.position = new Vector3(SingletonNotCreate<CSlotManager>.Instance.m_slots[x, y].m_vecPos.x + MyGameInfo.Instance.moveHalfSize, SingletonNotCreate<CSlotManager>.Instance.m_slots[x, y].m_vecPos.y - MyGameInfo.Instance.moveHalfSize, 0);
                    }

                    int nResult = 0;
                    // The default rise is the number of rows down from the water start, plus one
                    // outside stage type 2. The scan then shortens it to the distance j to the
                    // first slot above y that has a background layer. Example: water start 3, y =
                    // 7 on a normal stage gives 5; a layer at row 5 makes it 2.
                    int nLoopY = y - MyGameInfo.mcd_playInfo.m_nWaterStartY;
                    if (MyGameInfo.mcd_playInfo.m_nNewStageType != 2)
                    {
                        nResult = nLoopY + 1;
                    }
                    else
                    {
                        nResult = nLoopY;
                    }

                    for (int j = 0; j < nLoopY; j++)
                    {
                        if(SingletonNotCreate<CSlotManager>.Instance.m_slots[x,y-j].m_scrBgLayer1 != null)
                        {
                            nResult = y - (y - j);
                            break;
                        }
                    }
                    // The bubble has not been activated yet, so skipping here leaves it free in
                    // the pool.
                    if (nResult == 0)
                        continue;
                    _tmpTra.GetComponent<CBubbleEndCheck>().SetActionAnimation(nResult);
                }
            }
        }
    }

    private Transform GetUnActiveBubbleEffect()
    {
        for(int i=0;i<_traBubbleEffect.Length; i++)
        {
            if (!_traBubbleEffect[i].gameObject.activeSelf)
                return _traBubbleEffect[i];
        }
        return null;
    }

    public IEnumerator CorDestroy()
    {
        for (int i = 0; i < _traBubbleEffect.Length; i++)
        {
            _traBubbleEffect[i].gameObject.SetActive(false);
        }
        // Also stops CorLoop, so bubbles do not reappear after being hidden.
        StopAllCoroutines();
        yield return 0;
    }
}
