/*
 * Plays result-failure clips on track 0 of the Spine skeleton on this object, so each call
 * replaces whatever was playing there. Awake fetches the component and subscribes Event to its
 * animation events.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using DG.Tweening;

public class CSpineResultFailedManager : MonoBehaviour {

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

    public void Show_FailedAni()
    {
        skeletonAnimation.state.SetAnimation(0, "failed", true);
    }

    public void Show_NoLoopFailedAni()
    {
        skeletonAnimation.state.SetAnimation(0, "animation_Fail", false);
    }

    /// <summary>
    /// nIndex 0, 1 and 2 all play "animation_Continue" with the given loop flag; any other value
    /// leaves the current clip running.
    /// </summary>
    public void Show_FailAni(int nIndex, bool isLoop)
    {
        if (nIndex == 0) {
            skeletonAnimation.state.SetAnimation(0, "animation_Continue", isLoop);
        } else if(nIndex == 1){
            skeletonAnimation.state.SetAnimation(0, "animation_Continue", isLoop);
        } else if(nIndex == 2){
            skeletonAnimation.state.SetAnimation(0, "animation_Continue", isLoop);
        }
    }
}
