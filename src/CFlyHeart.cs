/*
 * Plays a one-shot fade-out and grow effect on this object, then a sound. Fly starts the
 * coroutine, which waits until Start has cached the TweenAlpha and TweenScale, gives both the same
 * timing and easing, and plays the sound after the tweens end plus m_fDelayTime.
 */
using UnityEngine;
using System.Collections;

public class CFlyHeart : MonoBehaviour
{
    [HideInInspector]
    public float m_fDelayTime;

    [HideInInspector]
    public Vector3 fromVec = new Vector3(-308f, 30f, 0f);
    [HideInInspector]
    public Vector3 toVec = Vector3.zero;

    private TweenAlpha  _tpMissionStar;
    private TweenScale  _tpMissionStar2;
    private bool isCreated = false;

    void Start()
    {
        _tpMissionStar = GetComponent<TweenAlpha>();
        _tpMissionStar2 = GetComponent<TweenScale>();
        isCreated = true;
    }

    public void Fly()
    {
        StartCoroutine(CorFly());
    }

    public IEnumerator CorFly()
    {
        // Fly may be called before Start runs, so the coroutine waits a frame at a time rather
        // than using unset tweens.
        while (!isCreated)
        {
            yield return 0;
        }

        // from is set before ResetToBeginning so that the reset starts alpha at 1.
        _tpMissionStar.from = 1.0f;
        _tpMissionStar.ResetToBeginning();
        _tpMissionStar.to = 0.0f;
        _tpMissionStar.duration = 1.0f;
        _tpMissionStar.delay = 0.5f;
        _tpMissionStar.ignoreTimeScale = false;
        _tpMissionStar.method = UITweener.Method.EaseIn;
        _tpMissionStar.PlayForward();

        _tpMissionStar2.from = new Vector3(1.0f, 1.0f, 1.0f);
        _tpMissionStar2.ResetToBeginning();
        _tpMissionStar2.to = new Vector3(2.0f, 2.0f, 2.0f);
        _tpMissionStar2.duration = 1.0f;
        _tpMissionStar2.delay = 0.5f;
        _tpMissionStar2.ignoreTimeScale = false;
        _tpMissionStar2.method = UITweener.Method.EaseIn;
        _tpMissionStar2.PlayForward();

        // With these settings this waits 1 + 0.5 + m_fDelayTime seconds, for example 2 seconds
        // when m_fDelayTime is 0.5.
        yield return new WaitForSeconds(_tpMissionStar.duration + _tpMissionStar.delay + m_fDelayTime);

        CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.Star_Mission);
    }

    void Update()
    {
    }
}
