/*
 * Shows localized snapshot result notices one at a time by fading out a label and a background.
 * Each OpenNotice method pushes a key onto a stack and calls PlayMessage. If nothing is playing,
 * PlayMessage pops the newest key, localizes the label and starts both fades. The background
 * fade's callback, EndTween, hides both objects, clears the playing flag and plays the next key.
 * Because a stack is used, pending notices show newest first. The stack is created in Start, so
 * the Open methods rely on Start having run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CSnapShotNotice : Singleton<CSnapShotNotice>
{
    [SerializeField]
    private UILabel _labelnotice;
    [SerializeField]
    private UISprite _spriteBG;

    private Stack<string> _messageStack;
    /// <summary>
    /// Stays true from PlayMessage until EndTween, so keys pushed during a fade wait on the stack.
    /// </summary>
    private bool _bIsPlaying = false;
    /// <summary>
    /// Seconds each fade lasts.
    /// </summary>
    private float _fTransitionTime = 3.0f;

    void OnDestroy()
    {
        _labelnotice = null;
        _spriteBG = null;
    }

    void Start()
    {
        _messageStack = new Stack<string>();
    }

    void StartTween()
    {
        SetRotation();

        if (_labelnotice != null)
        {
            NGUITools.SetActive(_labelnotice.gameObject, true);
            CUtil.TweenAlphaEX(_labelnotice.gameObject, 1f, 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once, _fTransitionTime, 0f, null);
        }

        if (_spriteBG != null)
        {
            NGUITools.SetActive(_spriteBG.gameObject, true);
            // Only this tween carries a callback, so EndTween runs only when _spriteBG is
            // assigned.
            CUtil.TweenAlphaEX(_spriteBG.gameObject, 0.5f, 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once, _fTransitionTime, 0f, EndTween);
        }
    }
    
    void PlayMessage()
    {
        if (!_bIsPlaying)
        {
            _bIsPlaying = true;

            if (_messageStack.Count > 0)
            {
                CLocalizeManager.LocalizeLabel(_labelnotice, _messageStack.Pop());
                StartTween();
            }
            else
            {
                // With an empty stack the flag is cleared again, which leaves the notice idle.
                _bIsPlaying = false;
            }
        }
    }

    public void OpenNoticeShare()
    {
        _messageStack.Push("ID_PopupSnapShot_ShareSuccess");
        PlayMessage();
    }

    public void OpenNoticeShareFail()
    {
        _messageStack.Push("ID_PopupSnapShot_ShareFail");
        PlayMessage();
    }

    public void OpenNoticeSave()
    {
        _messageStack.Push("ID_PopupSnapShot_SaveSuccess");
        PlayMessage();
    }

    public void OpenNoticeSaveFail()
    {
        _messageStack.Push("ID_PopupSnapShot_SaveFail");
        PlayMessage();
    }

    public void OpenNoticeConnectionFailed()
    {
        // Shows the same text key as a share failure.
        _messageStack.Push("ID_PopupSnapShot_ShareFail");
        PlayMessage();
    }

    void EndTween()
    {
        NGUITools.SetActive(_labelnotice.gameObject, false);
        NGUITools.SetActive(_spriteBG.gameObject, false);
        _bIsPlaying = false;
        PlayMessage();
    }
    
    void SetRotation()
    {
        // Matches the notice to the current orientation before each fade.
        transform.localRotation = COrientationManager.GetRotation();
    }

    public void DestroyNotice()
    {
        Destroy(base.gameObject);
    }
}
