/*
 * Plays one-shot clips on track 0 of the Spine skeleton found on this object in Awake, and offers
 * a coroutine that waits out the current clip.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;
using System.Collections.Generic;
using DG.Tweening;

public class CSpineStartHeartManager : MonoBehaviour {

    SkeletonAnimation skeletonAnimation;

    /// <summary>
    /// 스파인 에니매이션 초기화
    /// </summary>
    void Awake()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        skeletonAnimation.state.Event += Event;
    }
    void Start () {	
	}

    // 스파인 이벤트리셋 핸들러 
    public void Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
    }

    public IEnumerator CorCheck_FinishAni()
    {
        // Yield this after Show_SuccessAni so track 0 holds an entry; on an empty track
        // GetCurrent(0) returns null and this throws.
        yield return new WaitForSeconds(skeletonAnimation.state.GetCurrent(0).EndTime);
    }

    /// <summary>
    /// An index of 0 plays "length" and 1 plays "width"; any other value leaves track 0 unchanged.
    /// </summary>
    public void Show_SuccessAni(int nIndex)
    {
        if (nIndex == 0) {
            skeletonAnimation.state.SetAnimation(0, "length", false);
        } else if(nIndex == 1){
            skeletonAnimation.state.SetAnimation(0, "width", false);
        }
    }
}
