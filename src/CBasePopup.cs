/*
 * Base class for popups. OnEnter lays the popup out for the current orientation, plays the
 * scale-up open tween and sound, then runs the subclass's OnInit and OnRenewal. ClosePopup shrinks
 * the board and ends in Callback_ClosePopup. Subclasses that call OnStart are subscribed to
 * orientation changes, and OnDestroy or OnDestroyScreenChangeEvent unsubscribes them.
 */
using UnityEngine;

public abstract class CBasePopup : MonoBehaviour {

    [SerializeField]
    protected GameObject _objMainBoard = null;

    protected virtual void OnStart() {
        // Subclasses must call this themselves before OnScreenChange is raised for orientation
        // changes.
        COrientationManager.OnScreenChangeEvent += OnScreenChange;
    }
    public virtual void OnDestroy() {
        _objMainBoard = null;
        COrientationManager.OnScreenChangeEvent -= OnScreenChange;
    }

    public virtual void OnDestroyScreenChangeEvent() {
        _objMainBoard = null;
        COrientationManager.OnScreenChangeEvent -= OnScreenChange;
    }

    public virtual void OnEnter() {
        OnScreenChange(CUtil.GetOrientationType());
        OpenPopup();
        OnInit();
        OnRenewal();
    }

    public virtual void OnEnter(int index) {
        OnEnter();
    }

    public abstract void OnInit();
    public abstract void OnRenewal();

    public void OpenPopup() {
        this.transform.localPosition = Vector3.zero;
        CUtil.TweenScaleEX(_objMainBoard, Vector3.one * 0.6f, Vector3.one, UITweener.Method.BounceIn);
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);                        
    }

    public void ClosePopup() {
        // Shrinks from full size to 0.6 over 0.1 seconds, then calls Callback_ClosePopup when the
        // tween finishes.
        CUtil.TweenScaleEX(_objMainBoard, Vector3.one, Vector3.one * 0.6f, UITweener.Method.Linear, UITweener.Style.Once, 0.1f, 0f, Callback_ClosePopup);
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);        
    }

    public abstract void Callback_ClosePopup();

    public virtual void OnCloseClick() {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        ClosePopup();
    }

    public abstract void OnScreenChange(emOrientation type);
 }
