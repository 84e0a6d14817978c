/*
 * Drives one shared UV rectangle that water textures read each frame. InitRect resets it to 4 by 3
 * at the origin and stops motion. SetTextureNum picks the motion: 0 for a scroll with a vertical
 * bob, 1 for a small circle. Update advances the phase only in MapScene.
 */
using System;
using UnityEngine;

//----------------------------------------------------------------------------------
public class CMapWaterEffectManager : Singleton<CMapWaterEffectManager>
{
	private Rect				_recUV          = new Rect();
    private int _nEffectNum;
    private float _fMove=0;
    private float _fMoveSpeed = 0.04f  ;

    public float m_fMoveSpeed
    {
        get { return _fMoveSpeed; }
    }

	public Rect m_recUV { get { return _recUV; } }

	//----------------------------------------------------------------------------------
	//----------------------------------------------------------------------------------

	void Awake()
	{
        _nEffectNum = -1;
	}

    public void InitRect()
    {
        _nEffectNum = -1;
        _fMove = 0;
        _recUV.width = 4;
        _recUV.height = 3;
        _recUV.x = 0;
        _recUV.y = 0;
    }

    public void SetTextureNum(int nTextureNum)
    {
        _nEffectNum = nTextureNum;
    }

	// Update is called once per frame
	void Update () 
	{
        if (_nEffectNum < 0)
            return;

		if( Application.loadedLevelName.Equals("MapScene"))
		{
			// The phase wraps to 0 on reaching 1; at 0.04 per second a cycle takes 25 seconds.
			this._fMove = this._fMove + ( Time.deltaTime * m_fMoveSpeed );
			if( this._fMove >= 1.0f )
			{
				this._fMove = this._fMove - this._fMove;
			}

			if( _nEffectNum == 0 )
			{
				this._recUV.x = this._fMove;
				// The angle is _fMove times 4π; at _fMove 0.125 it is π/2, and y peaks at 0.05.
				this._recUV.y = Mathf.Sin( ( _fMove * 360.0f ) * Mathf.PI / 90.0f ) * 0.05f;
			}
			else if( _nEffectNum == 1 )
			{
				this._recUV.x = Mathf.Cos( ( _fMove * 360.0f ) * Mathf.PI / 90.0f ) * 0.03f;
				this._recUV.y = Mathf.Sin( ( _fMove * 360.0f ) * Mathf.PI / 90.0f ) * 0.03f;
			}
		}
	}
}
//----------------------------------------------------------------------------------
