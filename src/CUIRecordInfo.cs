/*
 * Drives the recording indicator. While recording, it blinks the record icon and shows elapsed
 * wall-clock time. At ten minutes it marks recording as finished, and from then on the icon stays
 * on.
 */
using UnityEngine;
using System;

public class CUIRecordInfo : MonoBehaviour
{
	private DateTime					_startDate;	
	private float						_fFlashTime;
	private float						_fFlashRate = 0.3f;
	
	//--------------------------------------------------------------------------------------------------
	void Start()
	{
		_fFlashTime = Time.time + _fFlashRate;
		_startDate  = DateTime.Now;
	}
	
	//--------------------------------------------------------------------------------------------------
	void Update()
	{
		if(SingletonNotCreate<CGameManager>.Instance.isRecordingFinished)
		{
			SingletonNotCreate<CUIManager>.Instance.m_sprRecIcon.gameObject.SetActive(true);
		}
		else
		{
			// In the blink cycle, a visible icon hides after 0.3 s, and a hidden one shows again
			// for 1.0 s.
			if(Time.time > _fFlashTime)
			{
				if(SingletonNotCreate<CUIManager>.Instance.m_sprRecIcon.gameObject.activeSelf)
				{
					_fFlashTime = Time.time + _fFlashRate;
					SingletonNotCreate<CUIManager>.Instance.m_sprRecIcon.gameObject.SetActive(false);
				}
				else
				{
					_fFlashTime = Time.time + 1.0f;
					SingletonNotCreate<CUIManager>.Instance.m_sprRecIcon.gameObject.SetActive(true);
				}
			}
			
			UpdateRecordTime();
		}
	}
	
	/// <summary>
	/// Restarts the clock and blink timer the same way Start does.
	/// </summary>
	public void Initialization()
	{
		_fFlashTime = Time.time + _fFlashRate;
		_startDate  = DateTime.Now;
	}
	
	void UpdateRecordTime()
	{
		DateTime 	dt = DateTime.Now;
		TimeSpan 	ts = dt.Subtract( _startDate );
		
		int			nMn = ts.Minutes;
		int			nSc = ts.Seconds;
		// This gives hundredths of a second, so 83.456 s elapsed shows as 01:23:45.
		int			nMs = ts.Milliseconds/10;
		
		SingletonNotCreate<CUIManager>.Instance.m_labelRecTime.text = String.Format( "{0:00}", nMn )+":"+
																   String.Format( "{0:00}", nSc )+":"+
																   String.Format( "{0:00}", nMs );
		// TimeSpan.Minutes is the minutes component, so this trips at 10:00 elapsed;
		// isRecordingFinished then stops further label updates.
		if(nMn >= 10)
		{
			SingletonNotCreate<CGameManager>.Instance.isRecordingFinished 						= true;
			SingletonNotCreate<CMainSceneManager>.Instance.m_isRecordVideo						= false;
		}
	}
}
