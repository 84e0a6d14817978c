/*
 * Pulses an NGUI widget forever with an iTween ping-pong between a slightly taller and a slightly
 * wider shape: labels pulse their transform scale and other widgets their pixel width and height.
 * iTween writes each step back through Refresh or RefreshLabel, which it calls by name.
 */
using UnityEngine;

public class DimentionControl : MonoBehaviour
{
    private Transform _tr;
    [HideInInspector]
    private UIWidget _uiWidget;

    [SerializeField]
    private float _scaleUp = 1.06f;

    [SerializeField]
    private float _time = 0.5f;
	// Use this for initialization
	void Start () 
    {
        _tr = transform;
        _uiWidget = GetComponent<UIWidget>();

        if (_uiWidget != null)
        {
            // This is an exact type match, so a subclass of UILabel takes the width/height path.
            if (_uiWidget.GetType() == typeof(UILabel))
            {
                Vector2 originValue = new Vector2(transform.localScale.x, transform.localScale.y * _scaleUp);

                iTween.ValueTo(gameObject, iTween.Hash("from", originValue, "to", new Vector2(originValue.x * _scaleUp, transform.localScale.y), "time", _time, "loopType", "pingPong", "onupdate", "RefreshLabel"));
            }
            else
            {
                // For example, a 100x50 widget with _scaleUp 1.06 swings between (100, 53) and
                // (106, 50).
                Vector2 originValue = new Vector2(_uiWidget.width, _uiWidget.height * _scaleUp);

                iTween.ValueTo(gameObject, iTween.Hash("from", originValue, "to", new Vector2(originValue.x * _scaleUp, _uiWidget.height), "time", _time, "loopType", "pingPong", "onupdate", "Refresh"));
            }
        }
    }

    public void Refresh(Vector2 value)
    {
        // The casts truncate, so a width of 103.7 becomes 103.
        _uiWidget.width = (int)value.x;
        _uiWidget.height = (int)value.y;

        _uiWidget.Update();
    }

    public void RefreshLabel(Vector2 value)
    {
        //scale만 적용 시켜준다.
        _tr.localScale = value;
    }
}
