/*
 * Lays out and animates a Spine title screen for the current screen orientation. Both load
 * callbacks first apply the layout for the orientation CUtil reports and then run CorStart.
 * CorStart plays a start clip once, waits three seconds, switches to the looping idle clip and
 * then notifies the accelerometer manager. OnScreenChangeEvent moves and rescales the title,
 * character, earth and three cloud objects, then restarts the idle loop for that orientation.
 * Landscape uses the "_2" clips and portrait uses the plain ones.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using System.Collections.Generic;

public class CSpineTitleController : CBaseSpineTitle
{
    [SerializeField]
    GameObject _objTitle;

    [SerializeField]
    GameObject _objCharacter;

    [SerializeField]
    GameObject _objEarth;

    [SerializeField]
    GameObject _objCloudRight_1;

    [SerializeField]
    GameObject _objCloudRight_2;

    [SerializeField]
    GameObject _objCloudRight_3;

    bool m_bFinishIdle = false;

    public override void OnLoadComplete()
    {
        // The layout runs first, so the idle loop it starts is replaced at once by CorStart's
        // start clip.
        OnScreenChangeEvent(CUtil.GetOrientationType());

        StartCoroutine(CorStart());
    }
    public override void OnReLoadComplete()
    {
        OnScreenChangeEvent(CUtil.GetOrientationType());
        StartCoroutine(CorStart());
    }

    public IEnumerator CorStart()
    {
        // If neither orientation check holds, no clip plays, but the accelerometer call below
        // still runs straight away.
        if (CUtil.IsLandscapView())
        {
            ResetSkeletonAnimations(0);
            PlaySkeletonAnimations(0, "start_2", false);
            // A fixed three-second wait, not the start clip's own duration, decides when the idle
            // loop begins.
            yield return new WaitForSeconds(3f);
            PlaySkeletonAnimations(0, "idle_2", true);
        }else if(CUtil.IsPortraitView())
        {
            ResetSkeletonAnimations(0);
            PlaySkeletonAnimations(0, "start", false);
            yield return new WaitForSeconds(3f);
            PlaySkeletonAnimations(0, "idle", true);
        }
        // Reached after the wait in either branch, so this notification comes only once the intro
        // has finished.
        SingletonNotCreate<CAccelerometerManager>.Instance.Change_Orientation(true);
        
    }

    void Update()
    {
    }

    public override void OnScreenChangeEvent(emOrientation type)
    {
        // The parent scale sets overall size (0.32 landscape, 0.47 portrait), and the child
        // positions are in the parent's local units; the character and earth scales set z to 0.
        if (type == emOrientation.LandscapView)
        {
            transform.parent.localScale = CUtil.GetVector3(0.32f, 0.32f, 1f);
            _objTitle.transform.localPosition = CUtil.GetVector3(30, -325, 0);
            _objCharacter.transform.localPosition = CUtil.GetVector3(0, -310, 0);
            _objCharacter.transform.localScale = CUtil.GetVector3(1.1f, 1.1f, 0);
            _objEarth.transform.localPosition = CUtil.GetVector3(0, 180, 0);
            _objEarth.transform.localScale = CUtil.GetVector3(2.5f, 2.5f, 0);
            _objCloudRight_1.transform.localPosition = CUtil.GetVector3(0, -470, 0);
            _objCloudRight_2.transform.localPosition = CUtil.GetVector3(0, -140, 0);
            _objCloudRight_3.transform.localPosition = CUtil.GetVector3(0, 350, 0);
            _objCloudRight_1.transform.localScale = CUtil.GetVector3(1.6f, 1.6f, 1);
            _objCloudRight_2.transform.localScale = CUtil.GetVector3(2.1f, 2.1f, 1);
            _objCloudRight_3.transform.localScale = CUtil.GetVector3(2.8f, 2.8f, 1);
        }
        else if (type == emOrientation.PortraitView)
        {
            transform.parent.localScale = CUtil.GetVector3(0.47f, 0.47f, 1f);
            _objTitle.transform.localPosition = CUtil.GetVector3(30, -136, 0);
            _objCharacter.transform.localPosition = CUtil.GetVector3(0, -160, 0);
            _objCharacter.transform.localScale = CUtil.GetVector3(1f, 1f, 0);
            _objEarth.transform.localPosition = CUtil.GetVector3(0, -160, 0);
            _objEarth.transform.localScale = CUtil.GetVector3(1f, 1f, 0);
            _objCloudRight_1.transform.localPosition = CUtil.GetVector3(0, -395, 0);
            _objCloudRight_2.transform.localPosition = CUtil.GetVector3(0, -190, 0);
            _objCloudRight_3.transform.localPosition = CUtil.GetVector3(0, 135, 0);
            _objCloudRight_1.transform.localScale = CUtil.GetVector3(0.75f, 0.75f, 1);
            _objCloudRight_2.transform.localScale = new Vector3(1f, 1f, 1);
            _objCloudRight_3.transform.localScale = CUtil.GetVector3(1.4f, 1.4f, 1);
        }
        // This second check only restarts the animation; an orientation value other than these two
        // changes neither layout nor clip.
        if (type == emOrientation.LandscapView)
        {
            // If the orientation changes while CorStart is waiting, CorStart still plays the idle
            // clip of the orientation it checked at its start once its wait ends.
            ResetSkeletonAnimations(0);
            PlaySkeletonAnimations(0, "idle_2", true);
        }
        else if (type == emOrientation.PortraitView)
        {
            ResetSkeletonAnimations(0);
            PlaySkeletonAnimations(0, "idle", true);
        }
    }

}
