/*
 * Base for a reward-box popup that plays a fixed reveal sequence. OnEnter stores the chosen box in
 * CFileManger, scales the main board in, resets visibility and layout, then runs RenewalCoroutine.
 * That coroutine waits for the subclass's RenewalItem, then the shaking and swelling box and the
 * cap animation, then the subclass's ItemAnimation, and finally pops in the reward button. Layout
 * is applied in Init and again on every COrientationManager screen change, which is subscribed in
 * Start and removed in OnDestroy.
 */
using System;
using System.Collections;
using UnityEngine;

public abstract class CPopupBaseRenewal : MonoBehaviour
{
    #region System Define

    [Serializable]
    public class CRewardItem
    {
        #region Editor Property
        public GameObject   objBoard;
        public UISprite     sprItem;
        public UILabel      labelCount;

        #endregion
        public bool enabled { get { return NGUITools.GetActive(objBoard); } set { NGUITools.SetActive(objBoard, value); } }
        public void OnEnter(CFileManger.mcd_EventRewardItem rewardItem)
        {
            
        }
    }
    #endregion

    #region System Property

    [SerializeField] protected GameObject       _objMainBoard;
    [SerializeField] protected GameObject       _objLoading;
    [SerializeField] protected GameObject       _objRewardItem;
    [SerializeField] protected GameObject       _objBox;
    [SerializeField] protected CRewardBoxAnimation _rbCapAnimation;
    [SerializeField] protected GameObject       _objRewardButton;
    [SerializeField] protected GameObject       _objTargerCenter;
    [SerializeField] protected UI2DSpriteAnimationEx _spr2DEffect;
    /// <summary>
    /// OnScreenChange writes indices 0 to 5 without a length check, so this array needs at least
    /// six entries.
    /// </summary>
    [SerializeField] protected GameObject[]     _objTargets;
    [SerializeField] protected CRewardItem[]    _rewardItems;

    private  AnimationCurve  _curveBoxRotation = new AnimationCurve();

    #endregion

    #region MonoBehaviour

    /// <summary>
    /// Start function. Subscribes to screen changes and builds the box rotation curve.
    /// </summary>
	void Start()
    {
        COrientationManager.OnScreenChangeEvent += OnScreenChange;
        // Fifteen keys that alternate between 0 and 1 over normalized time 0 to 1, with one higher
        // 1.2 key at 0.75, so the rotation tween in BoxAnimation is shaped as a series of pulses
        // rather than a single ramp. The keys exist only once Start has run.
        _curveBoxRotation.AddKey(0f, 1f);
        _curveBoxRotation.AddKey(0.05f, 0);
        _curveBoxRotation.AddKey(0.1f, 1f);
        _curveBoxRotation.AddKey(0.15f, 1f);
        _curveBoxRotation.AddKey(0.2f, 0);
        _curveBoxRotation.AddKey(0.4f, 1f);
        _curveBoxRotation.AddKey(0.5f, 0);
        _curveBoxRotation.AddKey(0.55f, 1f);
        _curveBoxRotation.AddKey(0.6f, 0);
        _curveBoxRotation.AddKey(0.65f, 1f);
        _curveBoxRotation.AddKey(0.7f, 0);
        _curveBoxRotation.AddKey(0.75f, 1.2f);
        _curveBoxRotation.AddKey(0.8f, 0);
        _curveBoxRotation.AddKey(0.9f, 1f);
        _curveBoxRotation.AddKey(1f, 0);
    }
    void OnDestroy()
    {
        COrientationManager.OnScreenChangeEvent -= OnScreenChange;
    }
    public abstract void Callback_ClosePopup();

    #endregion

    /// <summary>
    /// Used to trigger the popup animation.
    /// </summary>
    /// <param name="index"></param>
    public void OnEnter(int index)
    {
        // The index is stored before Init because Init reads it back through GetSelectBoxNum for
        // the cap animation. It is cast directly, so index 2 becomes emBoxLevel value 2.
        SingletonNotCreate<CFileManger>.Instance.SetSelectBoxNum(index);
        OpenPopup();
        Init();
        StartCoroutine(RenewalCoroutine());
    }
    /// <summary>
    /// Basic initialization function. (Incomplete, activation/deactivation, etc.)
    /// </summary>
    protected void Init()
    {
        // Applies the layout for the orientation at open time instead of waiting for a
        // screen-change event.
        OnScreenChange(CUtil.GetOrientationType());
        // Nothing in this class hides the loading object again; that is left to subclasses.
        NGUITools.SetActive(_objLoading, true);
        NGUITools.SetActive(_objRewardItem, false);
        NGUITools.SetActive(_objRewardButton, false);
        foreach (CRewardItem item in _rewardItems)
            item.enabled = false;
        _rbCapAnimation.OnEnter((emBoxLevel)(SingletonNotCreate<CFileManger>.Instance.GetSelectBoxNum()));
    }
    /// <summary>
    /// Modular functions divided by animation to make it easier to change timing
    /// </summary>
    IEnumerator RenewalCoroutine()
    {
        // Each step is awaited in turn. Reward data is ready before the box animates, and the
        // button appears only after ItemAnimation finishes.
        yield return StartCoroutine(RenewalItem());
        yield return StartCoroutine(BoxAnimation());
        yield return StartCoroutine(ItemAnimation());
        OpenButtonAnimation();
    }

    /// <summary>
    /// The animation of the box (engaged in animation, read-out methods)
    /// </summary>
    protected IEnumerator BoxAnimation()
    {
        // The 12-degree z rotation runs for 2 seconds. The scale pulse below starts 1.5 seconds
        // in, so it overlaps the rotation's last half second.
        CUtil.TweenRotationEX(_objBox, Quaternion.identity, Quaternion.Euler(0, 0, 12), UITweener.Method.EaseInOut, UITweener.Style.Once, 2.0f, 0, _curveBoxRotation,null);
        yield return new WaitForSeconds(1.5f);
        // PingPong keeps bouncing between 1 and (1.12, 1.05) until it is stopped. The TweenStop
        // after 0.5 seconds ends it before the single larger swell to (1.12, 1.2) starts on the
        // same object.
        CUtil.TweenScaleEX(_objBox, Vector3.one, CUtil.GetVector3(1.12f, 1.05f, 1) , UITweener.Method.EaseOut, UITweener.Style.PingPong, 0.25f, 0);
        yield return new WaitForSeconds(0.5f);
        CUtil.TweenStop<TweenScale>(_objBox);
        CUtil.TweenScaleEX(_objBox, Vector3.one, CUtil.GetVector3(1.12f, 1.2f, 1), UITweener.Method.EaseOut, UITweener.Style.Once, 0.5f, 0);
        yield return new WaitForSeconds(0.5f);
        CUtil.TweenStop<TweenScale>(_objBox);
        _spr2DEffect.Play();
        // Waits for the cap animation's own coroutine, so items animate only after the lid
        // sequence has ended.
        yield return StartCoroutine(_rbCapAnimation.StartCapAnimation());
    }
    /// <summary>
    /// Item animation (inheritance required)
    /// </summary>
    protected IEnumerator ItemAnimation(CRewardItem item, GameObject objTarget)
    {
        // Assigning transform.parent keeps the world position and re-expresses localPosition
        // against the new parent. Tweening from that value to zero therefore moves the board
        // visually from where it was, first to the center, at scale 2.3, and later into the target
        // slot.
        GameObject objItem = item.objBoard;
        item.objBoard.transform.parent = _objTargerCenter.transform;
        CUtil.TweenPositionEX(objItem, objItem.transform.transform.localPosition, Vector3.zero, UITweener.Method.EaseInOut, UITweener.Style.Once, 0.5f);
        CUtil.TweenScaleEX(objItem, objItem.transform.transform.localScale, CUtil.GetVector3(2.3f, 2.3f, 1), UITweener.Method.EaseInOut, UITweener.Style.Once, 0.5f);
        CMapSoundManager.instance.PlayOneShot(CMapSoundManager.EFFECT_SOUND.SE_EventReward);
        yield return new WaitForSeconds(0.5f);
        // The handoff comes after 0.5 seconds, matching the first tweens. The final move (0.2 s)
        // and bounce back to scale 1 (0.5 s) are started but not awaited, so a caller yielding on
        // this coroutine resumes while they still run.
        item.objBoard.transform.parent = objTarget.transform;
        CUtil.TweenPositionEX(item.objBoard, item.objBoard.transform.localPosition, Vector3.zero, UITweener.Method.EaseInOut, UITweener.Style.Once, 0.2f);
        CUtil.TweenScaleEX(objItem, objItem.transform.transform.localScale, Vector3.one, UITweener.Method.BounceIn, UITweener.Style.Once, 0.5f);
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
    /// Open the popup.
    /// </summary>
    protected void OpenPopup()
    {
        CUtil.TweenScaleEX(_objMainBoard, Vector3.one * 0.6f, Vector3.one, UITweener.Method.BounceIn, UITweener.Style.Once, 0.5f);
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
    }
    /// <summary>
    /// Close the popup.
    /// </summary>
    protected void ClosePopup()
    {
        // Shrinks the board to 0.6 of its size in 0.1 seconds. Callback_ClosePopup is handed to
        // the tween helper rather than called here.
        CUtil.TweenScaleEX(_objMainBoard, Vector3.one, Vector3.one * 0.6f, UITweener.Method.Linear, UITweener.Style.Once, 0.1f, 0, Callback_ClosePopup);
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
    }
    /// <summary>
    /// Reorganize the popup based on the current view.
    /// </summary>
    private void OnScreenChange(emOrientation type)
    {
        // Only portrait and landscape are handled; any other value leaves positions as they were.
        // Portrait puts the targets in columns at x ±130 with y 160, 320 and 480. Landscape uses x
        // ±350 with y −150, 0 and 150.
        if (type == emOrientation.PortraitView)
        {
            _objRewardButton.transform.localPosition = CUtil.GetVector3(0, -500, 0);
            _objRewardItem.transform.localPosition = CUtil.GetVector3(0, -120, 0);
            _objTargerCenter.transform.localPosition = CUtil.GetVector3(0, 150, 0);
            _objTargets[0].transform.localPosition = CUtil.GetVector3(-130, 320, 0);
            _objTargets[1].transform.localPosition = CUtil.GetVector3(130, 320, 0);
            _objTargets[2].transform.localPosition = CUtil.GetVector3(-130, 160, 0);
            _objTargets[3].transform.localPosition = CUtil.GetVector3(130, 160, 0);
            _objTargets[4].transform.localPosition = CUtil.GetVector3(-130, 480, 0);
            _objTargets[5].transform.localPosition = CUtil.GetVector3(130, 480, 0);
        }
        else if (type == emOrientation.LandscapView)
        {
            _objRewardButton.transform.localPosition = CUtil.GetVector3(0, -270, 0);
            _objRewardItem.transform.localPosition = Vector3.zero;
            _objTargerCenter.transform.localPosition = CUtil.GetVector3(0, 200, 0);
            _objTargets[0].transform.localPosition = CUtil.GetVector3(-350, 0, 0);
            _objTargets[1].transform.localPosition = CUtil.GetVector3(350, 0, 0);
            _objTargets[2].transform.localPosition = CUtil.GetVector3(-350, -150, 0);
            _objTargets[3].transform.localPosition = CUtil.GetVector3(350, -150, 0);
            _objTargets[4].transform.localPosition = CUtil.GetVector3(-350, 150, 0);
            _objTargets[5].transform.localPosition = CUtil.GetVector3(350, 150, 0);
        }
    }

    /// <summary>
    /// RenewalItem is awaited before the box animates, and the parameterless ItemAnimation is
    /// awaited before the button appears.
    /// </summary>
    public abstract IEnumerator RenewalItem();
    public abstract IEnumerator ItemAnimation();

}
