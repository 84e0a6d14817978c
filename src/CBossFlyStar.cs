/*
 * A boss skill star that flies from fromVec to toVec and then applies its skill to a target
 * CBlock. Start places the star and switches on one effect child. FlyAction can be called right
 * after instantiation: its coroutine first waits for Start to finish, then optionally releases a
 * launch effect and tweens the star over flyTime. On arrival it turns the target into a rainbow
 * ball or spawns a bubble, brick or oil object, depending on skillType. After a short pause it
 * marks itself destroyed and removes itself. Both effect arrays need at least two entries.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Boss飞行星星
/// </summary>
public class CBossFlyStar : MonoBehaviour
{

    [HideInInspector]
    public int index = -1;

    public GameObject[] objStartEffect;

    public GameObject[] objEffect;

    public emFlyItemState state;

    private Transform myTrans;

    public emSkillID skillType = emSkillID.ChageColor;
    /// <summary>
    /// 飞行时间
    /// </summary>
    private float flyTime = 0.5f;

    /// <summary>
    /// 飞行目标位置
    /// </summary>
    public Vector3 toVec = Vector3.zero;

    /// <summary>
    /// 起始位置
    /// </summary>
    public Vector3 fromVec = Vector3.zero;

    public bool isStartAction = false;

    private bool isCreated = false;
	void Start () 
    {
        myTrans = transform;
        myTrans.position = fromVec;
        // Any skillType whose value is 1 or more shares objEffect[1]. A value of 0 uses
        // objEffect[0]. So 0 lights the first effect, and 1, 2 or 3 all light the second.
        if ((int)skillType >= 1)
        {
            objEffect[1].SetActive(true);
        }
        else
        {
            objEffect[(int)skillType].SetActive(true);
        }

        // CorFlyAction polls this flag so the tween never starts before Start has set the
        // position.
        isCreated = true;
	}

    public void FlyAction(CBlock target)
    {
        StartCoroutine(CorFlyAction(target));
    }

    IEnumerator CorFlyAction(CBlock target)
    {
        state = emFlyItemState.emFlyItemStateFlying;

        // If FlyAction runs in the same frame as instantiation, Start may not have run yet, so
        // this loop waits one frame at a time.
        while (!isCreated)
        {
            yield return 0;
        }

        if (isStartAction)
        {
            if ((int)skillType >= 1)
            {
                objStartEffect[1].SetActive(true);
                // Unparenting keeps the launch effect at the starting point, and it is not
                // destroyed along with this star.
                objStartEffect[1].transform.parent = null;
            }
            else
            {
                objStartEffect[(int)skillType].SetActive(true);
                objStartEffect[(int)skillType].transform.parent = null;
            }
        }

        // A new TweenPosition is added with explicit from/to values. Because ignoreTimeScale is
        // false, a paused time scale also stalls the flight, while the WaitForSeconds below uses
        // scaled time as well.
        TweenPosition tweenMove = this.gameObject.AddComponent<TweenPosition>();

        tweenMove.from = fromVec;
        tweenMove.to = toVec;
        tweenMove.duration = flyTime;
        tweenMove.ignoreTimeScale = false;
        tweenMove.method = UITweener.Method.EaseInOut;
        tweenMove.Play();

        yield return new WaitForSeconds(flyTime);

        Transform transFly = null;
        CFly scripteFly = null;

        // Skill effects are applied only in this branch, when skillType is 1 or more. A value of 0
        // just flies and disappears.
        if ((int)skillType >= 1)
        {
            switch (skillType)
            {
                //将目标变成彩虹球(神奇的转换器)
                case emSkillID.ChageColor:
                    target.ChageBlockColorRainBowBall();
                    break;
                //生产泡泡
                case emSkillID.BubbleMake:
                    // The bubble is spawned at the target's position under the play layer and then
                    // flown onto the target.
                    transFly = Object.Instantiate(Singleton<CFactoryManager>.Instance.preFly) as Transform;
                    transFly.position = target.myTrans.position;
                    transFly.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
                    scripteFly = transFly.GetComponent<CFly>();
                    scripteFly.emType = emFlyType.emFlyTypeBubble;
                    scripteFly.Fly(target, null);

                    break;
                case emSkillID.BrickMake:
                    transFly = null;
                    scripteFly = null;
                    transFly = Object.Instantiate(Singleton<CFactoryManager>.Instance.preFly) as Transform;
                    transFly.position = target.myTrans.position;
                    // Unlike the bubble, the brick is parented to the target block. It is given
                    // one ghost turn and recorded in the stage's brick list.
                    transFly.parent = target.transform;
                    scripteFly = transFly.GetComponent<CFly>();
                    scripteFly.MaxGhostTurn = 1;
                    scripteFly.currentGhostTurn = 1;
                    scripteFly.emType = emFlyType.emFlyTypeBrick;
                    scripteFly.Fly(target, null);
                    SingletonNotCreate<CStageManger>.Instance.listBrick.Add(scripteFly);
                    break;
                case emSkillID.OilMake:
                    // Only one oil source is made at a time. If the stage already lists an oil,
                    // the star produces a bubble instead.
                    if (SingletonNotCreate<CStageManger>.Instance.listOilList.Count <= 0)
                    {
                        Transform transOil = Object.Instantiate(Singleton<CFactoryManager>.Instance.preOil) as Transform;
                        transOil.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
                        COil scripteOil = transOil.GetComponent<COil>();

                        // fromVec and toVec are both the target position, so the oil appears in
                        // place. isMakeFactory is set before Fly is called.
                        scripteOil.fromVec = target.myTrans.position;
                        scripteOil.toVec = target.myTrans.position;
                        scripteOil.isMakeFactory = true;
                        SingletonNotCreate<CStageManger>.Instance.listOilList.Add(scripteOil);
                        scripteOil.Fly();
                    }
                    else
                    {
                        transFly = Object.Instantiate(Singleton<CFactoryManager>.Instance.preFly) as Transform;
                        transFly.position = target.myTrans.position;
                        transFly.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
                        scripteFly = transFly.GetComponent<CFly>();
                        scripteFly.emType = emFlyType.emFlyTypeBubble;
                        scripteFly.Fly(target, null);
                    }
                    break;
            }
        }

        // This brief delay lets the spawned effect start before the star disappears.
        yield return new WaitForSeconds(0.2f);

        // The state is set before Destroy, so code polling state sees the destroyed value even
        // during the frame before removal.
        state = emFlyItemState.emFlyItemStateDestory;
        Destroy(this.gameObject);
    }
}
