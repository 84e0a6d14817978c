/*
 * Flies an item effect in two legs and then replaces it with a spine burst. Initialization tweens
 * from zero to vFirstPos over 0.3 s while a child rotation tween plays. When that finishes,
 * SecondAnimation stops the rotation, waits fSecondDuration, restarts it, and tweens from the
 * first position to the target over 0.15 s. The same EventDelegate is then pointed at
 * FinishAnimation, which spawns the spine effect, plays its "Up" animation and destroys this
 * object.
 */
using UnityEngine;
using System.Collections;

public class CPlusItemEffect : MonoBehaviour 
{
	public TweenRotation m_childTweenRot = null;
	public GameObject m_SpineEffect = null;
	
	Vector3 _vFirstPos			= Vector3.zero;
	Vector3 _vTargetPos			= Vector3.zero;
	float	_fSecondDuration	= 1f;
	TweenPosition	_vTweenPos	= null;
	EventDelegate	_eventDel	= null;
	
	void Start () {}
	void Update () {}
	
	public void Initialization ( Vector3 vFirstPos, Vector3 vTargetPos, float fSecondDuration ) 
	{
		_vFirstPos = vFirstPos;
		_vTargetPos = vTargetPos;
		_fSecondDuration = fSecondDuration;
		
		if ( _vTweenPos == null )
		{
			_vTweenPos = this.GetComponent<TweenPosition>();
			if ( _vTweenPos == null )
			{
				_vTweenPos = this.gameObject.AddComponent<TweenPosition>();
			}
		}
		
		// The reset comes before new from/to values, so a reused tween starts over instead of
		// staying finished.
		_vTweenPos.ResetToBeginning();
		
		_vTweenPos.from				= Vector3.zero;
		_vTweenPos.to				= _vFirstPos;
		_vTweenPos.duration			= 0.3f;
		_vTweenPos.ignoreTimeScale	= false;
		_vTweenPos.Play();
		
		if ( _eventDel == null )
		{
			_eventDel = new EventDelegate();
		}
		// The callback is named by string, so renaming SecondAnimation or FinishAnimation breaks
		// it without a compile error.
		_eventDel.Set( this.GetComponent<CPlusItemEffect>(), "SecondAnimation" );
		_vTweenPos.SetOnFinished( _eventDel );
		
		m_childTweenRot.enabled = true;
		m_childTweenRot.Play();
	}
	
	void SecondAnimation ()
	{
		m_childTweenRot.ResetToBeginning();
		m_childTweenRot.enabled = false;
		
		StartCoroutine ( CorSecondAnimation() );
	}
	
	IEnumerator CorSecondAnimation ()
	{
		yield return new WaitForSeconds( _fSecondDuration );
		
		m_childTweenRot.enabled = true;
		m_childTweenRot.Play();
		
		if ( _vTweenPos == null )
		{
			_vTweenPos = this.GetComponent<TweenPosition>();
			if ( _vTweenPos == null )
			{
				_vTweenPos = this.gameObject.AddComponent<TweenPosition>();
			}
		}
		
		_vTweenPos.ResetToBeginning();
		
		_vTweenPos.from			= _vFirstPos;
		_vTweenPos.to			= _vTargetPos;
		_vTweenPos.duration		= 0.15f;
		_vTweenPos.ignoreTimeScale	= false;
		_vTweenPos.Play();
		
		// The shared delegate is removed, retargeted and added back, so the finish callback now
		// runs FinishAnimation.
		_vTweenPos.RemoveOnFinished( _eventDel );
		_eventDel.Set( this.GetComponent<CPlusItemEffect>(), "FinishAnimation" );
		_vTweenPos.SetOnFinished( _eventDel );
	}
	
	void FinishAnimation()
	{
		GameObject clone = GameObject.Instantiate( m_SpineEffect ) as GameObject;
		// Zeroing the local position under this object places the clone at this object's spot.
		// Moving it under the parent keeps that world position, so it outlives the Destroy below.
		clone.transform.parent = this.gameObject.transform;
		clone.transform.localPosition = Vector3.zero;
		clone.transform.parent = this.gameObject.transform.parent;
		clone.transform.localScale = Vector3.one;
		
		// Expects a child named "Offset" whose first child holds the SkeletonAnimation.
		SkeletonAnimation skAni_Check = clone.transform.FindChild("Offset").GetChild(0).GetComponent< SkeletonAnimation >();
		skAni_Check.Reset();
		skAni_Check.state.ClearTrack(0);
		skAni_Check.state.SetAnimation(0, "Up", false );
		
		GameObject.Destroy( this.gameObject );
	}
}
