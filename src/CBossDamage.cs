/*
 * Runs a pooled floating damage number shown when the boss is hit. Init caches the components and
 * must run before Play. Play reparents the object under the UI top layer and hides the label;
 * CorPlay shows it one frame later at a scale chosen by orientation and starts the Animator.
 * OnEndAnimation clears the flag and returns the object to the BossDamage pool.
 */
using UnityEngine;
using System.Collections;

public class CBossDamage : MonoBehaviour {
    private GameObject _go;

    private Transform _tr;
    private Animator _animator;
    private UILabel _label;

    public void Init()
    {
        _go = gameObject;

        _tr = transform;
        _animator = _tr.GetComponent<Animator>();
        _label = _tr.Find("move").GetComponent<UILabel>();
        _label.fontSize = 40;
    }

    public void Play(Vector3 src, string str)
    {
        _tr.parent = SingletonNotCreate<CUIManager>.Instance.m_traUITop;
        _tr.position = src;
        _label.text = str;

        _label.enabled = false;

        StartCoroutine(CorPlay());
    }

    private IEnumerator CorPlay()
    {
        yield return new WaitForEndOfFrame();

        if (SingletonNotCreate<CUIManager>.Instance.isLandscapeMode == true)
        {
            _tr.localScale = Vector3.one;
        }
        else
        {
            _tr.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
        
        _label.enabled = true;

        _animator.SetBool("Play", true);
    }

    public void OnEndAnimation()
    {
        _animator.SetBool("Play", false);
        CPoolManager.Instance.Destroy(PoolType.BossDamage, _go);
    }
}
