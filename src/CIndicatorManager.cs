using UnityEngine;

public class CIndicatorManager : MonoBehaviour 
{
	private UISprite	m_SpiteIndicator;
	/// <summary>
	/// Fill fraction of the spinner, counting down from 1 and wrapping back, so one sweep takes one
	/// second.
	/// </summary>
	private float		m_fSpin		= 1f;
	
	// Use this for initialization
	void Start () 
	{
		m_SpiteIndicator	= GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_fSpin > 0f)
		{
			m_fSpin = m_fSpin - Time.deltaTime;
			if(m_fSpin <= 0f)
				m_fSpin = 1f;
			
			m_SpiteIndicator.fillAmount	= m_fSpin;
		}
	}
}
