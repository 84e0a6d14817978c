/*
 * Switches a limit line between a normal trail and a warning trail, and fires numbered animator
 * triggers. m_objTrail is read as normal trail at index 0 and warning trail at index 1, and each
 * state method activates one and hides the other.
 */
using UnityEngine;
using System.Collections;

public class CLimitLineFx : MonoBehaviour 
{
	enum emTrailState
	{
		emTrailState_Normal,
		emTrailState_Warring,
	}
	
	public int m_nAnimationNumber = 0;
	public GameObject[] m_objTrail;
	
	Animator		_myAnimator;
	
	public void SetAnimationFx()
	{
		// The Animator is fetched once and cached; an animation number of 2 fires the trigger
		// "Fx2".
		if ( _myAnimator == null )
		{
			_myAnimator = this.gameObject.GetComponent<Animator>();
		}
		if ( _myAnimator != null )
		{
			_myAnimator.SetTrigger( "Fx" + m_nAnimationNumber );
		}
	}
	
	public void SetStart()
	{
		StartCoroutine( StartAni() );
	}
	IEnumerator StartAni()
	{	
		if ( m_objTrail != null )
		{
			// The first trail's lifetime is 0 for 0.5 s, so it draws nothing, and then the saved
			// lifetime is restored.
			TrailRenderer tr = m_objTrail[0].GetComponent<TrailRenderer>();
			float originalTime  = tr.time;
			if ( m_objTrail[0] != null )
			{
				tr.time = 0f;
			}
			
			yield return new WaitForSeconds(0.5f);
			
			if ( m_objTrail[0] != null )
			{
				tr.time  = originalTime;
			}
		}
		
	    yield return 0;
	}
	
	public void ChangeStateWarring()
	{
		if ( m_objTrail != null )
		{
			if ( m_objTrail[0] != null )
			{
				m_objTrail[0].SetActive( false );
			}
			
			if ( m_objTrail[1] != null )
			{
				m_objTrail[1].SetActive( true );
			}
		}
	}
	
	public void ChangeStateNormal()
	{
		if ( m_objTrail != null )
		{
			if ( m_objTrail[0] != null )
			{
				m_objTrail[0].SetActive( true );
			}
			
			if ( m_objTrail[1] != null )
			{
				m_objTrail[1].SetActive( false );
			}
		}
	}
}
