/*
 * Drives a Spine skeleton handed in from outside and records which scripted animation is running.
 * A caller must first supply the SkeletonAnimation through SetSkeletonAnimaiton;
 * RemoveSkeletonAnimation and OnDisable drop it again. Show_MapBossAni and Show_AnimalAni start
 * the same coroutine. That coroutine stores the requested type, plays a matching clip on track 0,
 * waits out the clip's end time and then sets the type back to IDLE. Init_Animal restores the base
 * idle loop.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;
using System.Collections.Generic;
using DG.Tweening;

public class CSpineMiddlebossManager : MonoBehaviour {

    /// <summary>
    /// Not looked up on this object: it stays null until SetSkeletonAnimaiton runs, and the
    /// coroutine uses it without a null check.
    /// </summary>
    SkeletonAnimation skeletonAnimation;
    public Map_Define.emSpineMapAnimalAniType AniType
    {
        get { return m_AniType;}
    }
    /// <summary>
    /// Holds the requested type while the coroutine waits and is read through AniType, so callers
    /// can tell a sequence is still in progress.
    /// </summary>
    Map_Define.emSpineMapAnimalAniType m_AniType;

    /// <summary>
    /// isBaseIdle compares this with backIdle1, and Init_Animal copies backIdle1 back into it.
    /// </summary>
    string backIdle = "idle";
    string backIdle1 = "idle";
    string backIdle2 = "anxiety";

    void Awake()
    {
    }
    public void SetSkeletonAnimaiton(SkeletonAnimation _skeAni)
    {
        skeletonAnimation = _skeAni;
    }

    /// <summary>
    /// 스파인 에니매이션 초기화
    /// </summary>
    public void RemoveSkeletonAnimation()
    {
        skeletonAnimation = null;
    }
    /// <summary>
    /// 스파인 에니매이션 초기화
    /// </summary>
    void OnDisable()
    {
        skeletonAnimation = null;
    }

    public bool isBaseIdle()
    {
        bool bIdle = false;

        // Compares string contents, not references; with both set to "idle" the result is true.
        if (backIdle.Equals(backIdle1))
            bIdle = true;

        return bIdle;
    }

    public void Init_Animal()
    {
        backIdle = backIdle1;
        // Unity's bool conversion also treats a destroyed component as false, so the reset is
        // skipped when no skeleton is set.
        if (skeletonAnimation)
        {
            // Clearing the track first stops the current clip before the idle loop replaces it.
            skeletonAnimation.state.ClearTrack(0);
            skeletonAnimation.state.SetAnimation(0, backIdle, true);
        }
    }

    // 스파인 이벤트리셋 핸들러 
    public void Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
    }

    /// <summary>
    /// 보의 에니매이션 효율
    /// </summary>
    /// <param name="mType">M type.</param>
    public void Show_MapBossAni(Map_Define.emSpineMapAnimalAniType mType)
    {
        StartCoroutine(CorShow_AnimalAni(0, mType) );
    }

    public void Show_AnimalAni(int nBossIndex, Map_Define.emSpineMapAnimalAniType mType)
    {
        StartCoroutine(CorShow_AnimalAni(nBossIndex, mType) );
    }

    public IEnumerator CorShow_AnimalAni(int nBossIndex, Map_Define.emSpineMapAnimalAniType mType)
    {
        m_AniType = mType;

        switch (mType)
        {
        case Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_IDLE:
            skeletonAnimation.state.SetAnimation(0, "idle", true);
            // Waits for the entry's EndTime in seconds; because the clip loops, it keeps replaying
            // after the wait and only m_AniType changes.
            yield return new WaitForSeconds(skeletonAnimation.state.GetCurrent(0).EndTime);
            break;
            case Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_WIN:
                // Takes the boss HP label text up to the first '%' and parses it, e.g. "45%" gives
                // 45, which plays "lose2"; text that does not parse throws and ends the coroutine
                // before m_AniType is reset.
                string mstrHp = SingletonNotCreate<CmBossController>.Instance.labelHp.text;
                string[] tmplist = mstrHp.Split('%');
                int mnHp = int.Parse( tmplist[0]);
                // Under 30 plays lose3, 30 to 69 plays lose2, and 70 or more plays lose.
                if(mnHp < 30)
                    skeletonAnimation.state.SetAnimation(0, "lose3", true);
                else if(mnHp < 70)
                    skeletonAnimation.state.SetAnimation(0, "lose2", true);
                else
                    skeletonAnimation.state.SetAnimation(0, "lose", true);
                yield return new WaitForSeconds(skeletonAnimation.state.GetCurrent(0).EndTime);
            break;
            case Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_LOSE:
                skeletonAnimation.state.SetAnimation(0, "death", true);
                yield return new WaitForSeconds(skeletonAnimation.state.GetCurrent(0).EndTime);
            break;
            case Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_MAP1:
                skeletonAnimation.state.SetAnimation(0, "Map1", true);
                yield return new WaitForSeconds(skeletonAnimation.state.GetCurrent(0).EndTime);
            break;
            case Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_MAP2:
                skeletonAnimation.state.SetAnimation(0, "Map2", true);
                yield return new WaitForSeconds(skeletonAnimation.state.GetCurrent(0).EndTime);
            break;
        }

        // A type with no case reaches this line before StartCoroutine returns, so AniType reads
        // IDLE at once.
        m_AniType = Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_IDLE;
    }
}
