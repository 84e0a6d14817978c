/*
 * Runs the prolog scene. Awake locks the screen to portrait and caches the Spine component. Start
 * caches the black overlay's tween and sprite, starts the prolog music, localizes the skip label
 * and launches StartScene. StartScene plays the Spine animation "p1" together with a timed series
 * of sound effects while it fades the overlay from white to clear. When the animation ends, or
 * when the skip button is clicked, GoMapScene fades the overlay back to white and switches to the
 * map scene. m_BTouchPassible makes sure that switch runs only once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CNewPrologManager : MonoBehaviour 
{
    /// <summary>
    /// The object must carry a SkeletonAnimation, because Awake reads it and every animation call
    /// depends on that.
    /// </summary>
    public GameObject m_ObjSpine = null;

    SkeletonAnimation skeletonAnimation = null;

    public UILabel m_LabelButton;
    public GameObject objBlack;

    /// <summary>
    /// Starts false and becomes true on the first GoMapScene. A skip click and the end of the
    /// animation can both arrive, and only the first of them switches scenes.
    /// </summary>
    bool m_bTouchPassible;

    /// <summary>
    /// Cached in Start from objBlack and shared by both fade coroutines.
    /// </summary>
    TweenColor _tweColorAni = null;
    SpriteRenderer _sprRBlack = null;

    void Awake() 
    {
        SingletonNotCreate<CAccelerometerManager>.Instance.OnlyChange_Portrait();
        skeletonAnimation = m_ObjSpine.GetComponent<SkeletonAnimation>();
        m_bTouchPassible = false;
    }

    void OnDestroy() 
    {
        m_LabelButton = null;
        m_ObjSpine = null;
        skeletonAnimation = null;
        // Runs after the references above are dropped, so the prolog's assets no longer hold
        // references from this component.
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

	// Use this for initialization
	void Start () 
    {
        _tweColorAni = objBlack.GetComponent<TweenColor> ();
        _sprRBlack = objBlack.GetComponent<SpriteRenderer> ();
        CPrologSoundManager.instance.PlayBGM(CPrologSoundManager.BGM.Prolog);
        CLocalizeManager.LocalizeLabel(m_LabelButton, "ID_NewProlog_Skip");

        // Start runs after Awake, so skeletonAnimation is already set when StartScene uses it.
        StartCoroutine(StartScene());
	}

    IEnumerator StartScene()
    {
        // Not awaited, so the animation and its sounds start together with the fade-in. StartScene
        // itself waits only for the 0.4 s fade.
        StartCoroutine(corInit_Prolog());
        yield return StartCoroutine (CorStartTweenColorClear ());


        yield return 0;
    }

    IEnumerator CorStartTweenColorReClear()
    {
        // Resets the tween before changing its range, so each run starts again from the new from
        // value.
        _tweColorAni.ResetToBeginning ();
        _tweColorAni.duration = 0.2f;
        _tweColorAni.from = Color.clear;
        _tweColorAni.to = Color.white;
        _tweColorAni.ignoreTimeScale = false;
        _tweColorAni.PlayForward ();

        // The wait equals the 0.2 s duration, so GoMapScene switches scenes only after the overlay
        // is fully white.
        yield return new WaitForSeconds (0.2f);
        yield return 0;
    }

    IEnumerator CorStartTweenColorClear()
    {
        // Fade-in of the scene: the overlay goes from white to clear over 0.4 s.
        _tweColorAni.ResetToBeginning ();
        _tweColorAni.duration = 0.4f;
        _tweColorAni.from = Color.white;
        _tweColorAni.to = Color.clear;
        _tweColorAni.ignoreTimeScale = false;
        _tweColorAni.PlayForward ();

        yield return new WaitForSeconds (0.4f);
        // Turns the overlay off once it is clear and resets its material color to opaque white
        // (1,1,1,1). GoMapScene turns the overlay back on before fading it in again.
        objBlack.SetActive (false);
        _sprRBlack.material.color = new Vector4 (1f, 1f, 1f, 1f);
        yield return 0;
    }

    void Click_SkipButton(GameObject mObj)
    {
        // Only an object named "Button_Skip" triggers the skip. Repeated clicks are absorbed by
        // the guard in GoMapScene.
        if (mObj.name.Equals("Button_Skip"))
        {
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
            StartCoroutine(GoMapScene());
        }
    }

    //콘 코루틴
    IEnumerator corInit_Prolog()
    {
        // Reset and ClearTrack(0) drop any previous entry, so "p1" starts fresh on track 0 and
        // plays once without looping.
        skeletonAnimation.Reset();
        skeletonAnimation.state.ClearTrack(0);
        skeletonAnimation.state.SetAnimation(0, "p1", false);
        StartCoroutine(StartSound());

        // Waits the EndTime of the entry that was just set on track 0, then goes to the map unless
        // a skip has already done so.
        yield return new WaitForSeconds(skeletonAnimation.state.GetCurrent(0).EndTime);
        StartCoroutine(GoMapScene());
    }

    IEnumerator GoMapScene()
    {
        if (!m_bTouchPassible)
        {
            // The overlay was turned off at the end of the fade-in, so it has to be on again for
            // the fade to white to be visible.
            objBlack.SetActive(true);
            m_bTouchPassible = true;
            yield return StartCoroutine(CorStartTweenColorReClear());

            // Reached only after the 0.2 s fade has finished.
            SceneManager.SwitchScene(SceneManager.strSceneNameMapScene);
        }
        yield return 0;
    }


    /// <summary>
    /// Does the same setup as corInit_Prolog, but it neither waits for the animation to end nor
    /// changes the scene.
    /// </summary>
    public void Init_Prolog()
    {
        skeletonAnimation.Reset();
        skeletonAnimation.state.ClearTrack(0);
        skeletonAnimation.state.SetAnimation(0, "p1", false);
        StartCoroutine(StartSound());
    }

    
    /// <summary>
    /// The waits add up, so the effects play at 2.0, 5.5, 7.5, 13.5, 16.5, 17.0, 17.9, 18.6, 20.1
    /// and 21.6 s after the start. WaitForSeconds counts scaled time.
    /// </summary>
    IEnumerator StartSound()
    {
        yield return new WaitForSeconds(2.0f);
            CPrologSoundManager.instance.PlayOneShot(CPrologSoundManager.EFFECT_SOUND.Child);
        yield return new WaitForSeconds(3.5f);
            CPrologSoundManager.instance.PlayOneShot(CPrologSoundManager.EFFECT_SOUND.Child);
        yield return new WaitForSeconds(2.0f);
            CPrologSoundManager.instance.PlayOneShot(CPrologSoundManager.EFFECT_SOUND.Magic);
        yield return new WaitForSeconds(6.0f);
            CPrologSoundManager.instance.PlayOneShot(CPrologSoundManager.EFFECT_SOUND.BossMagic);
        yield return new WaitForSeconds(3.0f);
            CPrologSoundManager.instance.PlayOneShot(CPrologSoundManager.EFFECT_SOUND.Change1);
        yield return new WaitForSeconds(0.5f);
            CPrologSoundManager.instance.PlayOneShot(CPrologSoundManager.EFFECT_SOUND.Change2);
        yield return new WaitForSeconds(0.9f);
            CPrologSoundManager.instance.PlayOneShot(CPrologSoundManager.EFFECT_SOUND.Change2);
        yield return new WaitForSeconds(0.7f);
            CPrologSoundManager.instance.PlayOneShot(CPrologSoundManager.EFFECT_SOUND.Change2);
        yield return new WaitForSeconds(1.5f);
            CPrologSoundManager.instance.PlayOneShot(CPrologSoundManager.EFFECT_SOUND.Hahaha);
        yield return new WaitForSeconds(1.5f);
            CPrologSoundManager.instance.PlayOneShot(CPrologSoundManager.EFFECT_SOUND.Hahaha);
        
        yield return 0;
    }

	// Update is called once per frame
	void Update () 
    {
	    
	}
}
