/*
 * OnEnter gives each cap sprite its box-level art; the StartCapAnimation coroutine then shows caps
 * 1 onward one at a time, _nextTime seconds apart, never touching cap 0.
 */
using System;
using System.Collections;
using UnityEngine;

public class CRewardBoxAnimation : MonoBehaviour
{
    [SerializeField]
    private UISprite[] _sprCaps;

    [SerializeField]
    private float _nextTime;

    public void OnEnter(emBoxLevel level)
    {
        for (int i = 0; i < this._sprCaps.Length; i++)
        {
            this._sprCaps[i].spriteName = CUtil.GetRewardBoxName(level, i + 1);
        }
    }

    public IEnumerator StartCapAnimation()
    {
        // With 4 caps only cap 1, then cap 2, then cap 3 is enabled, and cap 3 stays on; fewer
        // than 2 caps does nothing.
        for (int i = 1; i < this._sprCaps.Length; i++)
        {
            for (int j = this._sprCaps.Length - 1; j >= 1; j--)
            {
                this._sprCaps[j].enabled = this._sprCaps[i].Equals(this._sprCaps[j]);
            }
            yield return new WaitForSeconds(this._nextTime);
        }
        yield break;
    }
}
