/*
 * Plays the effect of charged blocks flying to a UI point and then counts them. Init places the
 * object at the source, picks traPosCBB_L or traPosCBB_P (converted into main-camera space)
 * depending on landscape mode, and starts CorFly. CorFly turns on two particle systems, tweens to
 * the target, calls setComboBomCount once per block and, after 2.5 s, resets the object so it can
 * be reused.
 */
using UnityEngine;
using System.Collections;

public class CFlyBlockManaCharge : MonoBehaviour
{

    #region PUBLIC

    /// <summary>
    /// At least two entries are needed; element 1 must also carry the Animator that plays the
    /// charge animation.
    /// </summary>
    public ParticleSystem[] _particle;

    [HideInInspector]
    public float m_fDelayTime;
    #endregion

    #region PRIVATE

    // 투입된 블럭 갯수
    private int _blockCnt;

    private TweenPosition _tpManaCharge;

    private Vector3 fromVec = Vector3.zero;
    private Vector3 toVec = Vector3.zero;

    #endregion

    #region VAR_INT

    private bool isCreated = false;

    private float _flyTime = 1f;

    // 마나가 차오르는 연출 애니메이션
    private Animator _aniThis;

    #endregion
    #region COMMON_FUNC

    /// <summary>
    /// Expects a TweenPosition on this object. The tween is reset before the start position is
    /// placed.
    /// </summary>
    public void Init(Vector3 _fromVec, int _blockCount)
    {
        _tpManaCharge = GetComponent<TweenPosition>();
        _aniThis = _particle[1].gameObject.GetComponent<Animator>();

        _tpManaCharge.ResetToBeginning();

        fromVec = _fromVec;

        transform.position = fromVec;

        _blockCnt = _blockCount;
        isCreated = true;
        if (SingletonNotCreate<CUIManager>.Instance.isLandscapeMode)
            toVec = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(SingletonNotCreate<CUIManager>.Instance.traPosCBB_L.position);
        else
            toVec = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(SingletonNotCreate<CUIManager>.Instance.traPosCBB_P.position);

        _flyTime = 1f;

        Vector3 dir = toVec - fromVec;
        float distance = dir.magnitude;

        // Adds 0.07 s for each whole multiple of moveSize, from 1 to 12, that the distance
        // exceeds. With moveSize 1 and distance 3.5 it exceeds 1, 2 and 3, giving 1.21.
        for (int i = 1; i < 13; i++)
        {
            if(distance > Singleton<MyGameInfo>.Instance.moveSize * i)
                _flyTime += 0.07f;
        }

        Fly();
    }

    #endregion

    #region UNITY_CALLBACK

    // Use this for initialization
    void Start()
    {
    }

    #endregion

    #region PUBLIC_FUNC

    public void Fly()
    {
        StartCoroutine(CorFly());
    }

    #endregion

    #region ROUTINE

    public IEnumerator CorFly()
    {
        // Waits until Init has set isCreated.
        while (isCreated == false)
        {
            yield return 0;
        }


        // fade in
        _particle[0].enableEmission = true;
        _particle[1].enableEmission = true;


        yield return new WaitForSeconds(0.7f);

        _aniThis.enabled = true;
        _tpManaCharge.enabled = true;

        _tpManaCharge.from = fromVec;
        _tpManaCharge.to = toVec;
        _tpManaCharge.duration = 1.3f;
        _tpManaCharge.delay = 0;
        _tpManaCharge.ignoreTimeScale = false;
        _tpManaCharge.method = UITweener.Method.EaseIn;

        _tpManaCharge.PlayForward();

        // Waits for the 1.3 s tween (delay 0) plus m_fDelayTime before counting.
        yield return new WaitForSeconds(_tpManaCharge.duration + _tpManaCharge.delay + m_fDelayTime);

        CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.BlockMana);

        // One count per block; a block count of zero adds nothing.
        for (int i = 0; i < _blockCnt; i++)
            Singleton<ComboBomManager>.Instance.setComboBomCount(emBlockColors.emBlockColors_Empty);

        yield return new WaitForSeconds(2.5f);

        DestroyManaCharge();

    }

    /// <summary>
    /// Does not destroy the object. It returns it to the source, stops the particles and animation,
    /// and resets and disables the tween so Init can run again.
    /// </summary>
    void DestroyManaCharge()
    {
        transform.position = fromVec;

        isCreated = false;

        toVec = Vector3.zero;
        fromVec = Vector3.zero;

        // particle setting
        _particle[0].enableEmission = false;
        _particle[1].enableEmission = false;

        _aniThis.enabled = false;

        _tpManaCharge.ResetToBeginning();
        _tpManaCharge.enabled = false;
    }

    #endregion
}
