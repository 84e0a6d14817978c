/*
 * Moves the object back and forth along x, y or both, at a fixed speed per axis, between start and
 * end positions in local coordinates. Start sets the first velocity, and Update reverses an axis
 * once it overshoots a bound.
 */
using UnityEngine;

public class CMapEffectMoveManager : MonoBehaviour
{
	public bool m_bMoveX;
	public bool m_bMoveY;
	
	public float m_fStartPositionX;
	public float m_fEndPositionX;
	public float m_fStartPositionY;
	public float m_fEndPositionY;
	
	public int m_nStartDirectionX;
	public int m_nStartDirectionY;
	
	public float m_fSpeedX;
	public float m_fSpeedY;
	
	private Vector3 _vecDirection;
	private int _nDirectionX;
	private int _nDirectionY;
	
	void Start()
	{
		_vecDirection = Vector3.zero;
		
		_nDirectionX = m_nStartDirectionX;
		_nDirectionY = m_nStartDirectionY;
		
		if(m_bMoveX)
		{
			_vecDirection.x = _nDirectionX * m_fSpeedX;
		}
		
		if(m_bMoveY)
		{
			_vecDirection.y = _nDirectionY * m_fSpeedY;
		}
	}
	
	void Update()
	{
		if(m_bMoveX)
		{
			// An axis flips only when it is past a bound and still heading outward, so it cannot
			// jitter at the edge; a start direction of 0 leaves that axis still for good.
			if(transform.localPosition.x < m_fStartPositionX && _nDirectionX < 0)
			{
				_vecDirection.x = 1f * m_fSpeedX;
				_nDirectionX = 1;
			}
			else
			if(transform.localPosition.x > m_fEndPositionX && _nDirectionX > 0)
			{
				_vecDirection.x = -1f * m_fSpeedX;
				_nDirectionX = -1;
			}
		}
		
		if(m_bMoveY)
		{
			if(transform.localPosition.y < m_fStartPositionY && _nDirectionY < 0)
			{
				_vecDirection.y = 1f * m_fSpeedY;
				_nDirectionY = 1;
			}
			else
			if(transform.localPosition.y > m_fEndPositionY && _nDirectionY > 0)
			{
				_vecDirection.y = -1f * m_fSpeedY;
				_nDirectionY = -1;
			}
		}
		
		transform.Translate(_vecDirection * Time.deltaTime);
	}
}
