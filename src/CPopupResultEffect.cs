using UnityEngine;

/// <summary>
/// Drifting dot effect. Each dot starts at the panel centre and moves sideways at a random speed
/// and vertical slope. Once it leaves the panel bounds plus a 15-unit margin, it restarts from the
/// centre with a new direction, speed and size.
/// </summary>
public class CPopupResultEffect : MonoBehaviour {

	public bool			m_bLeft;			// 방향

	public float		m_fSpeed = 0.01f;
	public float		m_fPanelSizeX = 490f;
	public float		m_fPanelSizeY = 290f;

	RectTransform		_sprNDot;
	
	int	_nX;
	float _fY;

	// Use this for initialization
	void Start () {
		// Cached before InitPosition runs, because InitDirection resizes this RectTransform.
		_sprNDot =  GetComponent<RectTransform>();
		InitPosition();
	}
	
	// Update is called once per frame
	void Update () {
		// With the default 490 by 290 panel, the limits come to 260 and 160.
		float maxX = m_fPanelSizeX/2 + 15f;
		float maxY = m_fPanelSizeY/2 + 15f;
		
		if( m_bLeft )
		{
			if( transform.localPosition.x < -maxX )
			{
				InitPosition();
			}
		}			
		else
		{
			if( transform.localPosition.x > maxX )
			{
				InitPosition();
			}
		}
		
		// Left-moving dots reset past the left or top edge, and right-moving dots past the right
		// or bottom edge.
		if( m_bLeft )
		{
			if( transform.localPosition.y > maxY )
			{
				InitPosition();
			}
		}			
		else
		{
			if( transform.localPosition.y < -maxY )
			{
				InitPosition();
			}
		}
		
		transform.Translate( CUtil.GetVector3( _nX, _fY, 0.0f ) * Time.smoothDeltaTime * m_fSpeed );
	}

	void InitDirection()
	{
		if( m_bLeft )
		{
			_nX = -1;
		}
		else
		{
			_nX = 1;
		}

		_fY = Random.Range( -1f, 2f );
		// Overwrites the inspector speed on every restart, so the field's default only applies
		// before Start.
		m_fSpeed = Random.Range( 0.15f, 0.3f );

		float scale = Random.Range( 0.4f, 1.3f );
		// A scale of 0.4 to 1.3 gives sides from 12 to 39 units.
		_sprNDot.sizeDelta = new Vector2( 30f * scale, 30f * scale );
	}
	
	void InitPosition()
	{
		transform.localPosition = Vector2.zero;
		InitDirection();
	}
}
