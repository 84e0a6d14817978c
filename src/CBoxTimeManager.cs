using UnityEngine;

/// <summary>
/// Reward-box countdown that survives scene loads and is saved to PlayerPrefs with a UTC timestamp
/// so time passed while closed is subtracted.
/// </summary>
public class CBoxTimeManager : Singleton<CBoxTimeManager>
{
	int m_nMaxTime = 0;
	int m_nhour = 0;
	int m_nmin = 0;
	int m_nsec = 0;
	/// <summary>
	/// -1 before any load; -2 marks a finished countdown. Both read as "not running" since only
	/// values above 0 count.
	/// </summary>
	float totalSec = -1.0f;

	public bool m_PlayCheckTime = false;

	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}

	public void Pause_CheckTime()
	{
		m_PlayCheckTime = false;
	}

	public void Start_CheckTime()
	{
		loadTimerUserData ();

		m_PlayCheckTime = true;
	}

	//BoxTime이랑 연결된 부분.
	public bool Get_PlayBoxTime()
	{
		if (totalSec> 0) {
			return true;
		} else {
			return false;
		}
	}

	//Box리워드에서 접근한다
	public string Get_BoxTime()
	{
		string mstrTime = "00:00:00";
		if (totalSec> 0) {
			// Example: 3725 seconds gives 1 hour, 2 minutes, 5 seconds, shown as "01:02:05".
			m_nhour = (int)(totalSec / 3600.0f);
			m_nmin = (int)((totalSec - (m_nhour * 3600.0f) ) / 60.0f);
			m_nsec = (int)(totalSec % 60.0f);

			string strh = string.Format("{0:0#}",m_nhour);
			string strm = string.Format("{0:0#}",m_nmin);
			string strs = string.Format("{0:0#}",m_nsec);

			if( m_nhour > 0 )
				mstrTime = strh + ":" + strm + ":" + strs;
			else if( m_nmin > 0 )
				mstrTime = "00:" + strm + ":" + strs ;
			else
				mstrTime = "00:00:" + strs ;
		} 
		return mstrTime;
	}
	
	//Box리워드에서 접근한다.
	public void Stop_BoxTime()
	{
		m_PlayCheckTime = false;
		m_nhour = 0;
		m_nmin = 0;
		m_nsec = 0;
		
		// Stored as -2 so a later load does not fall back to the 3600 default and restart the box.
		totalSec = -2.0f;
		
		saveTimerUserData ();
	}

	//Server 에서 시간을 리턴 합니다.
	public void Save_ServerToBoxTime(long ntime)
	{
		// Example: 4000 gives 1:06:40. Zero or negative input stores zeros, but mHour keeps what
		// the division gave.
		int mHour =  (int)(ntime / 3600.0f);
		int mMin = (int)((ntime - (mHour * 3600.0f) ) / 60.0f);
		int mSec = (int)(ntime % 60.0f);

		if ( ntime <= 0 )
		{
			mMin = 0;
			mSec = 0;
			ntime = 0;
		}

		PlayerPrefs.SetInt ("BoxHour", mHour);
		PlayerPrefs.SetInt ("BoxMin", mMin);
		PlayerPrefs.SetInt ("BoxSec", mSec);
		PlayerPrefs.SetString ("BoxSaveTime", string.Format("{0}",getNowTime()));
		PlayerPrefs.SetFloat ("BoxTotalSec", ntime);

		PlayerPrefs.Save ();
	}

	private void loadTimerUserData()
	{
		// A missing BoxTotalSec falls back to a full 3600-second box.
		m_nMaxTime = 3600;
		m_nhour = PlayerPrefs.GetInt ("BoxHour", 0);
		m_nmin = PlayerPrefs.GetInt ("BoxMin", 0);
		m_nsec = PlayerPrefs.GetInt ("BoxSec", 0);
		totalSec = (float)PlayerPrefs.GetFloat ("BoxTotalSec", m_nMaxTime);
		string strbefore = PlayerPrefs.GetString ("BoxSaveTime", "-1");

		if (true == strbefore.Equals ("-1")) {
		} else {
			//최대 시간을 넘지 않는다면,
			//이전 저장시간을 기준으로 현재 시간에서 얼마나 시간이 지났는지 확인한다.
			int before = 0;
			// A saved time that does not parse leaves the stored total unchanged and skips the
			// elapsed-time step.
			if( false == int.TryParse( strbefore, out before) ) //리턴 값이 false일 경우 , out 에 0 이 대입됩니다. ...
			{
				return ;
			}
			int now = getNowTime();

			int gapnow = now - before;

			// The whole elapsed time is subtracted. Example: 4000 seconds away subtracts 4000.
			int nextgap = gapnow;

			// A gap larger than the time left drops the total to zero or below; Update then
			// finishes the countdown.
			if (( totalSec > 0 )) {
				totalSec = totalSec - nextgap;
			}
		}
		// Loading always restarts the countdown, including on resume from pause.
		m_PlayCheckTime = true;
	}

	public int getNowTime()
	{
		// Whole seconds since 1970 UTC, truncated to int; this is the value saved as BoxSaveTime.
		return (int)(System.DateTime.UtcNow-new System.DateTime(1970,1,1,0,0,0)).TotalSeconds;
	}

	public void saveTimerUserData()
	{
		PlayerPrefs.SetInt ("BoxHour", m_nhour);
		PlayerPrefs.SetInt ("BoxMin", m_nmin);
		PlayerPrefs.SetInt ("BoxSec", m_nsec);
		PlayerPrefs.SetString ("BoxSaveTime", string.Format("{0}",getNowTime()));
		PlayerPrefs.SetFloat ("BoxTotalSec", totalSec);

		PlayerPrefs.Save ();
	}
	
	void Update()
	{
		if( m_PlayCheckTime == true )
		{
			totalSec -= Time.deltaTime;
			
			// At zero the box ends: fields reset, total set to -2 and saved at once.
			if( totalSec <= 0 )
			{
				m_PlayCheckTime = false;
				m_nhour = 0;
				m_nmin = 0;
				m_nsec = 0;
                totalSec = -2.0f;

				saveTimerUserData();
			}
			else
			{
				m_nhour = (int)(totalSec / 3600.0f);
				m_nmin = (int)((totalSec - (m_nhour*3600.0f)) / 60.0f);
				m_nsec = (int)(totalSec%60.0f);
			}
		}
	}

	//endApplication()
	void endApplication(bool isJustStop) 
	{
		saveTimerUserData();
	}

	//OnApplicationQuit
	void OnApplicationQuit()
	{
		endApplication ( false );
	}

	//OnApplicationPause
	void OnApplicationPause(bool pause)
	{
		// Saves on pause and reloads on resume, so time spent in the background is subtracted from
		// the saved timestamp.
		if (pause) 
		{
			endApplication (true);//일부 일시 정지 .. 하지만 다시 실행 될 예정.
		}
		else //게임이 복귀할 때, 
		{
			loadTimerUserData ();
		}
	}

	protected override void OnDestroy ()
	{
		// Clears the singleton before the final save.
		nullInstance ();
		endApplication ( false );
	}
}
