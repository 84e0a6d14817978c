/*
 * A floating score label that is reused through a pool. Init caches the transform, the animator
 * and the child label named move, and must run before Play. Play puts the object under the top UI
 * layer at the given position, sets the text, and sets the gradient and outline colors from the
 * block color. After one frame, the animator's Play flag starts the animation. OnEndAnimation
 * clears the flag and hands the object back to the BlockScore pool, so the same instance can be
 * played again.
 */
using System.Collections;
using UnityEngine;

public class CBlockScore : MonoBehaviour
{
    private GameObject _go;
    private Transform _tr;
    private Animator _animator;
    
    private UILabel _label;
    
    public void Init()
    {
        _go = gameObject as GameObject;
        _tr = transform;
        _animator = _tr.GetComponent<Animator>();
        
        // The label must be a child named move, and its font size is fixed at 40.
        _label = _tr.FindChild("move").GetComponent<UILabel>();
        
        _label.fontSize = 40;
    }
    
    public void Play(Vector3 src, string str, emBlockColors color)
    {
        _tr.parent = SingletonNotCreate<CUIManager>.Instance.m_traUITop;
        _tr.position = src;
        
        _label.text = str;
        // The label stays hidden until CorPlay enables it.
        _label.enabled = false;
        
        _label.gradientTop = GetColor(color);
        _label.gradientBottom = GetColorGradient(color);
        _label.effectColor = GetColorEffect(color);
        
        StartCoroutine(CorPlay());
    }
    
    private IEnumerator CorPlay()
    {
        // After waiting to the end of the frame, the scale is reset to one, and the label is shown
        // and animated at the new parent, position and text.
        yield return new WaitForEndOfFrame();
        _tr.localScale = Vector3.one;
        _label.enabled = true;
        _animator.SetBool("Play", true);
    }
    
    /// <summary>
    /// Clearing Play before returning to the pool lets the next Play set it again and restart the
    /// animation.
    /// </summary>
    public void OnEndAnimation()
    {
        _animator.SetBool("Play", false);
        CPoolManager.Instance.Destroy(PoolType.BlockScore, _go);
    }
    
    /// <summary>
    /// Top gradient color for each block color. Any value not listed falls back to the same color
    /// as RED.
    /// </summary>
    private Color GetColor(emBlockColors blockColor)
    {
        Color retVal = Color.white;

        switch(blockColor)
        {
        case emBlockColors.emBlockColors_BLUE:
            retVal = new Color(0f, 167f/255f, 191f/255f, 255f/255f);
            break;
        case emBlockColors.emBlockColors_GREEN:
            retVal = new Color(0f, 221f/255f, 21f/255f, 255f/255f);
            break;
        case emBlockColors.emBlockColors_PINK:
            retVal = new Color(255f/255f, 120f/255f, 0f, 255f/255f);
            break;
        case emBlockColors.emBlockColors_PURPLE:
            retVal = new Color(198f/255f, 0f, 255f/255f, 255f/255f);
            break;
        case emBlockColors.emBlockColors_YELLOW:
            retVal = new Color(255f/255f, 216f/255f, 0, 255f/255f);
            break;
        case emBlockColors.emBlockColors_RED:
            retVal = new Color(242f/255f, 3f/255f, 3f/255f, 255f/255f);
            break;
        default:
            retVal = new Color(242f/255f, 3f/255f, 3f/255f, 255f/255f);
            break;
        }

        return retVal;
    }
    
    /// <summary>
    /// Bottom gradient color, lighter than the top one, with the same RED fallback for values not
    /// listed.
    /// </summary>
    private Color GetColorGradient(emBlockColors blockColor)
    {
        Color retVal = Color.white;

        switch(blockColor)
        {
        case emBlockColors.emBlockColors_BLUE:
            retVal = new Color(9f/255f, 219f/255f, 255f/255f, 255f/255f);
            break;
        case emBlockColors.emBlockColors_GREEN:
            retVal = new Color(140f/255f, 253f/255f, 56f/255f, 255f/255f);
            break;
        case emBlockColors.emBlockColors_PINK:
            retVal = new Color(255f/255f, 172f/255f, 40f/255f, 255f/255f);
            break;
        case emBlockColors.emBlockColors_PURPLE:
            retVal = new Color(203f/255f, 122f/255f, 255f/255f, 255f/255f);
            break;
        case emBlockColors.emBlockColors_YELLOW:
            retVal = new Color(255f/255f, 243f/255f, 108f/255f, 255f/255f);
            break;
        case emBlockColors.emBlockColors_RED:
            retVal = new Color(255f/255f, 88f/255f, 88f/255f, 255f/255f);
            break;
        default:
            retVal = new Color(255f/255f, 88f/255f, 88f/255f, 255f/255f);
            break;
        }

        return retVal;
    }
    
    /// <summary>
    /// Dark outline color for the label effect, again using the RED value for anything not listed.
    /// </summary>
    private Color GetColorEffect(emBlockColors blockColor)
    {
        Color retVal = Color.white;

        switch(blockColor)
        {
        case emBlockColors.emBlockColors_BLUE:
            retVal = new Color(0, 53f/255f, 107f/255f, 255f/255f);
            break;
        case emBlockColors.emBlockColors_GREEN:
            retVal = new Color(0, 72f/255f, 24f/255f, 255f/255f);
            break;
        case emBlockColors.emBlockColors_PINK:
            retVal = new Color(100f/255f, 0, 0, 255f/255f);
            break;
        case emBlockColors.emBlockColors_PURPLE:
            retVal = new Color(25f/255f, 0, 58f/255f, 255f/255f);
            break;
        case emBlockColors.emBlockColors_YELLOW:
            retVal = new Color(135f/255f, 72f/255f, 0, 255f/255f);
            break;
        case emBlockColors.emBlockColors_RED:
            retVal = new Color(85f/255f, 0, 0, 255f/255f);
            break;
        default:
            retVal = new Color(85f/255f, 0, 0, 255f/255f);
            break;
        }

        return retVal;
    }
}
