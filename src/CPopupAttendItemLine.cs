/*
 * Scrolls a line texture sideways while on and swaps it between on and off textures; Awake
 * switches it on.
 */
using LitJson;
using UnityEngine;
using System.Net.Sockets;

public class CPopupAttendItemLine : MonoBehaviour
{
    public UITexture m_texNLine;
    public Texture m_texOn;
    public Texture m_texOff;

    Rect rect;
    float _fMoveSpeed = -0.5f;
    float _fMove;
    bool _bLineOn;

    void Awake()
    {
        // The UV window spans 6 units and shifts by -0.5 per second, so rect.x is -1.0 after two
        // seconds.
        rect = new Rect(0.0f, 0.0f, 6.0f, 1.0f);
        LineOn();
    }

    void Update()
    {
        if (_bLineOn)
        {
            _fMove += Time.deltaTime * _fMoveSpeed;
            rect.x = _fMove;

            m_texNLine.uvRect = rect;
        }
    }

    public void LineOn()
    {
        _bLineOn = true;
        m_texNLine.mainTexture = m_texOn;
    }

    public void LineOff()
    {
        _bLineOn = false;
        m_texNLine.mainTexture = m_texOff;
    }

    void OnDestroy()
    {
        Resources.UnloadAsset(m_texOn);
        Resources.UnloadAsset(m_texOff);
        Resources.UnloadAsset(m_texNLine.mainTexture);
    }
}
