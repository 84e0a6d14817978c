/*
 * Base for a tap-to-open reward box popup driven by Spine animations. OnEnter stores the selection
 * in CFileManger, picks the box sprite, scales the board in and resets state. EnterCoroutine then
 * waits for the subclass's RenewalReward, shows only the matching skeleton and plays Start; its
 * end handler loops Idle with a repeating shake sound. A tap (OnBoxClick) plays Last with a white
 * flash and a board shake, and ResultReward reveals title and items. Background taps close the
 * popup only once CloseProssece sets _bIsTouch. Item layout is recomputed from _nItemCount on
 * orientation changes.
 */
using UnityEngine;
using System.Collections;
using Spine;
public abstract class CPopupBaseReward : MonoBehaviour
{
    #region Editor Property
    [SerializeField]
    private     GameObject      _objMainBoard;
    [SerializeField]
    private     GameObject      _objScaleBoard;
    [SerializeField]
    private     GameObject      _objMenu1;
    [SerializeField]
    private     GameObject      _objMenu2;

    [SerializeField]
    protected   GameObject      _objLoading;
    

    [SerializeField]
    private     GameObject      _objBoxButton;

    [SerializeField]
    private     GameObject      _objTitle;
    [SerializeField]
    private     GameObject      _objOpenBox;
    [SerializeField]
    private     GameObject      _objRewardButton;
    [SerializeField]
    private     GameObject      _objTouch;

    [SerializeField]
    private     UISprite        _sprRewardBox;
    [SerializeField]
    private     UISprite        _sprWhiteBackground;

    [SerializeField]
    protected   CSlotItem[]     _rewardItems;
    /// <summary>
    /// Indexed by the selection minus one, so entry 0 belongs to selection 1. Init and
    /// EnterCoroutine dereference every entry.
    /// </summary>
    [SerializeField] 
    protected   SkeletonAnimation[] _skelRewardBoxs;

    [SerializeField]
    private     UISprite _spriteCongratulations;
    #endregion

    #region System Property

    /// <summary>
    /// Gates OnBackgroundClick. It is false from Init until one second into CloseProssece.
    /// </summary>
    private     bool            _bIsTouch;
    /// <summary>
    /// The last count given to ResetPositionItems, kept so orientation changes can repeat that
    /// layout. Zero means no layout has been stored yet.
    /// </summary>
    private     int             _nItemCount;
    protected   SkeletonAnimation curSkeletonBox
    {
        get
        {
            // The selection is read on every access. Selection 2 gives _skelRewardBoxs[1], while
            // selection 0 gives index −1; null is returned whenever CRule.OutOfRange is true for
            // the index.
            if (CRule.OutOfRange(SingletonNotCreate<CFileManger>.Instance.GetSelectBoxNum() - 1, _skelRewardBoxs)) return null;
            return _skelRewardBoxs[SingletonNotCreate<CFileManger>.Instance.GetSelectBoxNum() - 1];
        }
    }
    private BoxCollider colliderButton
    {
        get
        {
            // Looked up by child name on each access. The result is null if no such child exists
            // or if its collider is not a BoxCollider.
            Transform objButton = _objBoxButton.transform.FindChild("Button_Reward");
            if (objButton == null) return null;
            return objButton.GetComponent<Collider>() as BoxCollider;
        }
    }
    #endregion
    void Start()
    {
        COrientationManager.OnScreenChangeEvent += OnScreenChange;
    }
    void OnDestroy()
    {
        COrientationManager.OnScreenChangeEvent -= OnScreenChange;
    }
    /// <summary>
    /// Used to trigger the popup animation.
    /// </summary>
    /// <param name="index"></param>
    public void OnEnter(int index)
    {
        SingletonNotCreate<CFileManger>.Instance.SetSelectBoxNum(index);
        // The sprite adds one to the raw index, so index 2 passes emBoxLevel value 3. The stored
        // selection is the unadjusted index.
        _sprRewardBox.spriteName = CUtil.GetRewardBoxName((emBoxLevel)index + 1, 3);
        OpenPopup();
        Init();
        StartCoroutine(EnterCoroutine());
    }
    /// <summary>
    /// Basic initialization function. (Incomplete, activation/deactivation, etc.)
    /// </summary>
    protected void Init() 
    {
        OnScreenChange(CUtil.GetOrientationType());
        _objTouch.SetActive(false);
        _bIsTouch = false;
        NGUITools.SetActive(_objLoading, true);
        NGUITools.SetActive(_objRewardButton, false);
        NGUITools.SetActive(_objTitle, false);
        NGUITools.SetActive(_objOpenBox, false);
        foreach (CSlotItem child in _rewardItems) NGUITools.SetActive(child.gameObject, false);
        foreach (SkeletonAnimation skel in _skelRewardBoxs)  skel.gameObject.SetActive(false);
        // The box stays untappable until EnterCoroutine re-enables it after Start begins.
        colliderButton.enabled = false;
        CLocalizeManager.LocalizeImage(_spriteCongratulations);
        _sprWhiteBackground.alpha = 0;
    }
    /// <summary>
    /// Box animation. Used to trigger the callback finish method.
    /// </summary>
    IEnumerator EnterCoroutine()
    {
        yield return StartCoroutine(RenewalReward());
        NGUITools.SetActive(_objLoading, false);
        // Only the skeleton equal to curSkeletonBox stays active.
        foreach (SkeletonAnimation skel in _skelRewardBoxs) NGUITools.SetActive(skel.gameObject, skel.Equals(curSkeletonBox));
        // EndSpine is attached once before Start plays, and it only acts when the state text
        // equals "Start".
        curSkeletonBox.state.End -= EndSpine;
        curSkeletonBox.state.End += EndSpine;
        curSkeletonBox.state.SetAnimation(0, "Start", false);
        // The box ignores taps for 0.6 seconds after Start begins. The collider and the touch
        // overlay are then enabled together.
        yield return new WaitForSeconds(0.6f);
        colliderButton.enabled = true;
        _objTouch.SetActive(true);
    }
    /// <summary>
    /// The animation of the box (engaged in animation, read-out methods)
    /// </summary>
    IEnumerator OpenCoroutine()
    {
        curSkeletonBox.Reset();
        curSkeletonBox.state.ClearTrack(0);
        curSkeletonBox.state.SetAnimation(0, "Last", false);
        // Invoke looks methods up by name, so renaming EndSoundPlay or IdleSoundPlay without
        // changing these strings silently drops the sounds.
        Invoke("EndSoundPlay", 0.5f);

        // After a tap, Last starts at 0 and the end sound plays at 0.5 s. The white tween is
        // started at 3.6 s and the 0.5-second shake follows at once. ResultReward runs 2 seconds
        // later, about 6.1 s after the tap plus frame time.
        yield return new WaitForSeconds(3.6f);
        CUtil.TweenAlphaEX(_sprWhiteBackground.gameObject, 0, 1f, UITweener.Method.EaseIn, UITweener.Style.Once, 0.5f, 1.5f);
     
        yield return StartCoroutine(Shake(0.5f));
        yield return new WaitForSeconds(2f);
        ResultReward();
    }
    /// <summary>
    /// After the box opens, the animation output. Will determine whether to use the results methodology.
    /// </summary>
    private void ResultReward()
    {
        // Hides the box and fades the white cover out over 0.3 seconds, uncovering the title and
        // opened box.
        curSkeletonBox.gameObject.SetActive(false);
        CUtil.TweenAlphaEX(_sprWhiteBackground.gameObject, 1, 0, UITweener.Method.EaseIn, UITweener.Style.Once, 0.3f);
        NGUITools.SetActive(_objTitle, true);
        NGUITools.SetActive(_objOpenBox, true);
        RenewalReward();
        RenewalItems();
        StartCoroutine(CloseProssece());
    }
    /// <summary>
    /// Touch prevention when closing the popup.
    /// </summary>
    IEnumerator CloseProssece()
    {
        yield return new WaitForSeconds(1f);
        // Before this point results cannot be dismissed by a background tap.
        _bIsTouch = true;
        yield return new WaitForSeconds(9f);
    }
    #region Callback
    /// <summary>
    /// Method for callback upon clicking
    /// </summary>
    public void OnBoxClick()
    {
        // The collider is disabled first, so repeated taps cannot start OpenCoroutine twice.
        colliderButton.enabled = false;
        UnityEngine.Animation[] animation = _objBoxButton.GetComponentsInChildren<UnityEngine.Animation>();
        if (animation != null)
        {
            foreach (UnityEngine.Animation anim in animation)
            {
                anim.enabled = false;
            }
        }
        _objTouch.SetActive(false);
        // Removing CompleteSpaine stops further idle sounds from being scheduled; EndSpine added
        // it when Start ended.
        curSkeletonBox.state.Complete -= CompleteSpaine;
        CCommonSoundManager.instance.ShakeStop();
        StartCoroutine(OpenCoroutine());
    }
    private void OnBackgroundClick()
    {
        if (_bIsTouch) ClosePopup();
    }
    /// <summary>
    /// Call back method ( Re-shuffle the state value of the idle animation )
    /// </summary>
    private void EndSpine(Spine.AnimationState state, int trackIndex)
    {
        if (string.Equals(state.ToString(), "Start"))
        {
            curSkeletonBox.Reset();
            curSkeletonBox.state.ClearTrack(0);
            // Idle loops, and its first shake sound is scheduled 0.3 s in. CompleteSpaine
            // schedules another after each completed loop until OnBoxClick removes it.
            curSkeletonBox.state.SetAnimation(0, "Idle", true);
            curSkeletonBox.state.Complete += CompleteSpaine;
            Invoke("IdleSoundPlay", 0.3f);
        }

    }
    /// <summary>
    /// Call back method ( layback the animation )
    /// </summary>
    private void CompleteSpaine(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        if (string.Equals(state.ToString(), "Idle")) Invoke("IdleSoundPlay", 0.3f);
    }
    /// <summary>
    /// Sound playback method ( Repeat )
    /// </summary>
    private void IdleSoundPlay()
    {
        CCommonSoundManager.instance.ShakePlay();
    }
    /// <summary>
    /// Sound playback method ( Once )
    /// </summary>
    private void EndSoundPlay()
    {
        // ShakeStop is repeated because an IdleSoundPlay queued by Invoke before the tap is not
        // cancelled and can still fire.
        CCommonSoundManager.instance.ShakeStop();
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.BoxRewardEnd);
    }
    #region Animation
    /// <summary>
    /// Open the popup.
    /// </summary>
    protected void OpenPopup()
    {
        CUtil.TweenScaleEX(_objMainBoard, Vector3.one * 0.6f, Vector3.one, UITweener.Method.BounceIn, UITweener.Style.Once, 0.5f);
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.BoxRewardStart);
    }
    /// <summary>
    /// Close the popup.
    /// </summary>
    protected void ClosePopup()
    {
        // Callback_ClosePopup is handed to the 0.1-second shrink tween rather than called
        // directly.
        CUtil.TweenScaleEX(_objMainBoard, Vector3.one, Vector3.one * 0.6f, UITweener.Method.Linear, UITweener.Style.Once, 0.1f, 0, Callback_ClosePopup);
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
    }
    /// <summary>
    /// The button animation is displayed.
    /// </summary>
    protected void OpenButtonAnimation()
    {
        NGUITools.SetActive(_objRewardButton, true);
        CUtil.TweenScaleEX(_objRewardButton, Vector3.zero, Vector3.one, UITweener.Method.BounceIn, UITweener.Style.Once, 0.8f);
    }
    /// <summary>
    /// The animation of the Shake
    /// </summary>
    IEnumerator Shake(float duration)
    {
        float elapsed = 0.0f;
        Vector3 originalCamPos = _objMainBoard.transform.localPosition;
        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            float percentComplete = elapsed / duration;
            // damper stays 1 for the first 75% of the duration, then falls linearly to 0. At 87.5%
            // it is 1 − (3.5 − 3) = 0.5.
            float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);

            // map value to [-1, 1]
            float x = Random.value * 2.0f - 1.0f;
            float y = Random.value * 2.0f - 1.0f;
            // Offsets are scaled by magnitude (70) and the damper. They are absolute positions
            // around the local origin, not around originalCamPos; only z comes from the start
            // position.
            x *= magnitude * damper;
            y *= magnitude * damper;
            // Each frame moves part of the way. At 60 fps, smoothDeltaTime × speed ≈ 0.0167 × 15 ≈
            // 0.25 of the remaining distance.
            _objMainBoard.transform.localPosition = Vector3.Slerp(_objMainBoard.transform.localPosition, CUtil.GetVector3(x, y, originalCamPos.z), Time.smoothDeltaTime * speed);
            yield return null;
        }
        // The last slerp leaves the board off its rest point, so the exact start position is
        // restored.
        _objMainBoard.transform.localPosition = originalCamPos;
    }
    #endregion
    /// <summary>
    /// Close the popup.
    /// </summary>
    public abstract void Callback_ClosePopup();
    #endregion

    /// <summary>
    /// Reorganize the popup based on the current view.
    /// </summary>
    private void OnScreenChange(emOrientation type)
    {
        // Landscape shrinks _objScaleBoard to 0.8 and moves the title and open box lower. Both
        // branches reapply the stored item layout, and other orientations change nothing.
        if (type == emOrientation.PortraitView)
        {
            _objScaleBoard.transform.localScale = CUtil.GetVector3(1f, 1f, 1f);
            _objTitle.transform.localPosition = CUtil.GetVector3(0f, 400f, 0f);
            _objOpenBox.transform.localPosition = CUtil.GetVector3(0f, 50f, 0f);
            _objMenu1.transform.localPosition = CUtil.GetVector3(0f, -100f, 0f);
            _objMenu2.transform.localPosition = CUtil.GetVector3(0f, -450f, 0f);
            ResetPositionHeight(_nItemCount);
        }
        else if (type == emOrientation.LandscapView)
        {
            _objScaleBoard.transform.localScale = CUtil.GetVector3(0.8f, 0.8f, 0.8f);
            _objTitle.transform.localPosition = CUtil.GetVector3(0f, 320f, 0f);
            _objOpenBox.transform.localPosition = CUtil.GetVector3(0f, 0f, 0f);
            _objMenu1.transform.localPosition = CUtil.GetVector3(0f, -100f, 0f);
            _objMenu2.transform.localPosition = CUtil.GetVector3(0f, -495f, 0f);
            ResetPositionHeight(_nItemCount);
        }
    }
    /// <summary>
    /// Reorganize the location and size of boxes.
    /// </summary>
    private float magnitude = 70f;
    /// <summary>
    /// Tuning values for Shake: maximum offset in local units, and the slerp rate multiplier.
    /// </summary>
    private float speed = 15f;
    public void ResetPositionItems() 
    {
        // Does nothing until a count has been stored.
        if (_nItemCount <= 0) return;
        ResetPositionItems(_nItemCount);
    }
    public void ResetPositionItems(int itemCount)
    {
        // The count is stored first so later orientation changes repeat the same layout.
        _nItemCount = itemCount;
        ResetPositionHeight(itemCount);
    }
    private void ResetPositionHeight(int itemCount)
    {
        // Fixed coordinates for one to six items; any other count leaves positions untouched. A
        // count of n needs at least n entries in _rewardItems. Five items reuse the four-item arc
        // and add a fifth at (−5, 430).
        if (itemCount == 1)
        {
            _rewardItems[0].transform.localPosition = CUtil.GetVector3(0, 480, 0);
        }
        else if (itemCount == 2)
        {
            _rewardItems[0].transform.localPosition = CUtil.GetVector3(-95, 480, 0);
            _rewardItems[1].transform.localPosition = CUtil.GetVector3(65, 480, 0);
        }
        else if (itemCount == 3)
        {
            _rewardItems[0].transform.localPosition = CUtil.GetVector3(-160, 480, 0);
            _rewardItems[1].transform.localPosition = CUtil.GetVector3(-15, 480, 0);
            _rewardItems[2].transform.localPosition = CUtil.GetVector3(130, 480, 0);
        }
        else if (itemCount == 4)
        {
            _rewardItems[0].transform.localPosition = CUtil.GetVector3(-180, 480, 0);
            _rewardItems[1].transform.localPosition = CUtil.GetVector3(-90, 580, 0);
            _rewardItems[2].transform.localPosition = CUtil.GetVector3(60, 580, 0);
            _rewardItems[3].transform.localPosition = CUtil.GetVector3(150, 480, 0);
        }
        else if (itemCount == 5)
        {
            _rewardItems[0].transform.localPosition = CUtil.GetVector3(-180, 480, 0);
            _rewardItems[1].transform.localPosition = CUtil.GetVector3(-90, 580, 0);
            _rewardItems[2].transform.localPosition = CUtil.GetVector3(60, 580, 0);
            _rewardItems[3].transform.localPosition = CUtil.GetVector3(150, 480, 0);
            _rewardItems[4].transform.localPosition = CUtil.GetVector3(-5, 430, 0);
        }
        else if (itemCount == 6)
        {
            _rewardItems[0].transform.localPosition = CUtil.GetVector3(-110, 590, 0);
            _rewardItems[1].transform.localPosition = CUtil.GetVector3(80, 590, 0);
            _rewardItems[2].transform.localPosition = CUtil.GetVector3(-210, 480, 0);
            _rewardItems[3].transform.localPosition = CUtil.GetVector3(-80, 480, 0);
            _rewardItems[4].transform.localPosition = CUtil.GetVector3(50, 480, 0);
            _rewardItems[5].transform.localPosition = CUtil.GetVector3(180, 480, 0);
        }
    }

    /// <summary>
    /// RenewalReward is awaited in EnterCoroutine before the box appears. RenewalItems is called in
    /// ResultReward after the box is hidden.
    /// </summary>
    public    abstract IEnumerator RenewalReward();
    public    abstract void        RenewalItems();
}
