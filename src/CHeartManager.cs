/*
 * Keeps a heart count that regains one heart every _nMaxTime seconds up to five, and counts down a
 * separate unlimited period held in iHeart_unlimited as seconds. StartCheckTimes picks which
 * per-frame coroutine runs: CorUpdateUnlimited while iHeart_unlimited is positive, and CorUpdate
 * otherwise. The value -999 counts as unlimited but starts neither coroutine. Both coroutines send
 * formatted time text to whichever UIs exist through SetTime. saveTimerUserData records the
 * remaining seconds and the absolute time the next heart is due, and loadTimerUserData later uses
 * that due time to credit hearts earned while away. Going to the background schedules a local push
 * for when all hearts will be full.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class CHeartManager : SingletonNotCreate<CHeartManager>
{
	/// <summary>
	/// Seconds needed for one heart, copied from iHeart_refreshTime in loadTimerUserData.
	/// </summary>
	private int _nMaxTime;						
	private int _nMin;
	private int _nSec;
	private int _nMinUnlimited;
	private int _nSecUnlimited;
	/// <summary>
	/// Last whole second shown by CorUpdate; setting it to -1 forces the next tick to redraw.
	/// </summary>
	private int _nBeforSec = -1;				
	private int _nBeforSecUnlimited = -1;				
	/// <summary>
	/// Seconds left until the next heart. It is reset to _nMaxTime whenever the count reaches five.
	/// </summary>
	private float totalSec = -1;
	/// <summary>
	/// Seconds of unlimited hearts left, decremented every frame by CorUpdateUnlimited.
	/// </summary>
	private float totalSecUnlimited = -1;
	
	/// <summary>
	/// Last unlimited-time text shown. It is emptied when the unlimited period runs out.
	/// </summary>
	public string m_strUnlimitedTime = string.Empty;

	private UILabel Label_time;
	private UILabel Label_Heart;

	private UGUI_CustomText UGUI_HeartItem;

	//세팅하트시 추가되는 시간
	private float _fHeartBooster;

	//Game
	private UILabel Label_Gametime;
	private UILabel Label_GameHeart;

	void Awake ()
	{
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Gates the countdown inside CorUpdate; it is false while hearts are full, so the timer stops
	/// without ending the coroutine.
	/// </summary>
	bool m_PlayCheckTime = false;
	bool m_PlayCheckTimeUnlimited = false;
	bool m_bLogin = false;


	/// <summary>
	/// Stops both countdowns and clears their flags without saving the timer, unlike the restart
	/// path in StartCheckTimes.
	/// </summary>
	public void Init_Loop()
	{
		StopAllCoroutines ();
		isLoop = false;
		isLoop2 = false;

		m_PlayCheckTime = false;
		m_PlayCheckTimeUnlimited = false;
	}

	/// <summary>
	/// 하트 타임을 측정하는 코루틴을 실행후 현재 보유 갯수에 따른 하트 갱신을 수행한고 UI를 갱신한다.
	/// </summary>
	public void StartCheckTimes ()
	{
		// This is read before the save below, so the save writes the stored iHeart_unlimited value
		// rather than a running countdown's value.
		totalSecUnlimited = CFileManger.mcd_userInfo.iHeart_unlimited;

		// A countdown that is already running is saved and stopped first, so it is never doubled
		// and no progress is lost.
		if (isLoop || isLoop2) {
			saveTimerUserData ();
			StopAllCoroutines ();
			isLoop = false;
			isLoop2 = false;
		}


		m_PlayCheckTime = true;
		m_PlayCheckTimeUnlimited = true;




		// The map UI is refreshed only when the loaded scene is the map scene and the scene-change
		// manager also reports MapScene.
		if(Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene) && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
		{
			SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
		}

		if(SingletonNotCreate<CGameUITopManager>.Instance != null)
		{
			SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
		}

		// With -999 no coroutine is started, so no countdown or regeneration runs in that state.
		if(CFileManger.mcd_userInfo.iHeart_unlimited > 0 || CFileManger.mcd_userInfo.iHeart_unlimited == -999)
		{
			//무제한 하트 
			if(CFileManger.mcd_userInfo.iHeart_unlimited != -999)
			{
				StartCoroutine (CorUpdateUnlimited());
			}


		}else
		{
			// Credits hearts earned since the last save and sets totalSec before the countdown
			// begins.
			loadTimerUserData (true);
			StartCoroutine (CorUpdate ());
		}


	}

	public float GetBoosterTimeDelta()
	{
		// Scales the frame time by (1 + booster); a booster of 0.2 makes a 0.1 s frame count as
		// 0.12 s.
		return Time.deltaTime + _fHeartBooster*Time.deltaTime;
	}
	
	/// <summary>
	/// Called by CorUpdate when totalSec reaches zero; at five hearts it freezes the timer at a
	/// full interval.
	/// </summary>
	void addUIHeartTime ()
	{
		CFileManger.mcd_userInfo.iHeart ++;

		if(CFileManger.mcd_userInfo.iHeart >= 5)
		{
			totalSec = _nMaxTime;
			saveTimerUserData();
			_nBeforSec = -1;
			m_PlayCheckTime = false;

			// The "full" text is shown only outside unlimited mode, because the unlimited
			// countdown owns the time label then.
			if(CFileManger.mcd_userInfo.iHeart_unlimited <= 0 && CFileManger.mcd_userInfo.iHeart_unlimited != -999) 
			{
				SetTime (CLocalizeManager.GetLocalizeText("ID_MapUI_HeartFull"));
			}
		}else
		{

		}

		
		CFileManger.SaveUserInfoFile();

		if(Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene) && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
		{
			SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
		}
		
		if(SingletonNotCreate<CGameUITopManager>.Instance != null)
		{
			SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
		}
	}

	/// <summary>
	/// Adds any number of hearts. Unlike the no-argument overload, it always shows the "full" text
	/// at five or more.
	/// </summary>
	public void addUIHeartTime(int nHeart)
	{
		CFileManger.mcd_userInfo.iHeart += nHeart;
		
		if(CFileManger.mcd_userInfo.iHeart >= 5)
		{
			totalSec = _nMaxTime;
			saveTimerUserData();
			_nBeforSec = -1;
			m_PlayCheckTime = false;
			SetTime (CLocalizeManager.GetLocalizeText("ID_MapUI_HeartFull"));
		}else
		{

		}
		
		
		CFileManger.SaveUserInfoFile();
		
		if(Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene) && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
		{
			SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
		}
		
		if(SingletonNotCreate<CGameUITopManager>.Instance != null)
		{
			SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
		}
	}



	public void SetUIHeartTime (int nHeart)
	{
		CFileManger.mcd_userInfo.iHeart = nHeart;

		if(CFileManger.mcd_userInfo.iHeart >= 5)
		{
			totalSec = _nMaxTime;
			saveTimerUserData();
			_nBeforSec = -1;
			m_PlayCheckTime = false;
			SetTime (CLocalizeManager.GetLocalizeText("ID_MapUI_HeartFull"));
		}else
		{
			// Below five, the current totalSec is saved so lHeartTime keeps pointing at the next
			// heart's due time.
			saveTimerUserData();
		}

		CFileManger.SaveUserInfoFile();

		if(Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene) && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
		{
			SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
		}
		
		if(SingletonNotCreate<CGameUITopManager>.Instance != null)
		{
			SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
		}
	}

	public void SetUIHeartTime (int nHeart, string strTime)
	{
		CFileManger.mcd_userInfo.iHeart = nHeart;

		if(CFileManger.mcd_userInfo.iHeart >= 5)
		{
			totalSec = _nMaxTime;
			_nBeforSec = -1;
			m_PlayCheckTime = false;
			SetTime (CLocalizeManager.GetLocalizeText("ID_MapUI_HeartFull"));
		}else
		{
			
		}

		// strTime must be whole seconds or int.Parse throws. It replaces totalSec even after the
		// full branch set it to _nMaxTime.
		totalSec = int.Parse (strTime);
		CFileManger.mcd_userInfo.lHeartTime = getNowTime() + (int)totalSec;

		CFileManger.SaveUserInfoFile();
		
		if(Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene) && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
		{
			SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
		}
		
		if(SingletonNotCreate<CGameUITopManager>.Instance != null)
		{
			SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
		}

		if(CFileManger.mcd_userInfo.iHeart >= 5)
		{

		}else
		{
			m_PlayCheckTime = true;
		}
	}

	/// <summary>
	/// isSave controls whether saveTimerUserData runs before and after the new time is applied; it
	/// does nothing when the count is five or more.
	/// </summary>
	public void SetUIHeartTime (int nHeart, string strTime, bool isSave)
	{
		CFileManger.mcd_userInfo.iHeart = nHeart;
		
		if(CFileManger.mcd_userInfo.iHeart >= 5)
		{
			totalSec = _nMaxTime;
			_nBeforSec = -1;
			m_PlayCheckTime = false;
			SetTime (CLocalizeManager.GetLocalizeText("ID_MapUI_HeartFull"));
		}else if(isSave)
		{
			saveTimerUserData();
		}
		
		totalSec = int.Parse (strTime);
		CFileManger.mcd_userInfo.lHeartTime = getNowTime() + (int)totalSec;
		
		CFileManger.SaveUserInfoFile();
		
		if(CFileManger.mcd_userInfo.iHeart >= 5)
		{
			
		}else if(isSave)
		{
			saveTimerUserData();
		}
		
		if(Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene) && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
		{
			SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
		}
		
		if(SingletonNotCreate<CGameUITopManager>.Instance != null)
		{
			SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
		}
		
		if(CFileManger.mcd_userInfo.iHeart >= 5)
		{
			
		}else
		{
			m_PlayCheckTime = true;
		}
	}

	public void downUIHeartTimes()
	{
		if(CFileManger.mcd_userInfo.iHeart_unlimited > 0 || CFileManger.mcd_userInfo.iHeart_unlimited == -999)
		{
			return;
		}

		// The count is clamped at zero, so spending with no hearts leaves it at 0.
		CFileManger.mcd_userInfo.iHeart = CFileManger.mcd_userInfo.iHeart <= 0 ? 0 : CFileManger.mcd_userInfo.iHeart - 1;

		// If the count was full, totalSec still holds _nMaxTime, so the first heart after spending
		// is due one full interval from now.
		saveTimerUserData ();

		CFileManger.SaveUserInfoFile();

		if(Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene) && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
		{
			SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
		}
		
		if(SingletonNotCreate<CGameUITopManager>.Instance != null)
		{
			SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
		}

		if(CFileManger.mcd_userInfo.iHeart >= 5)
		{
			
		}else
		{
			m_PlayCheckTime = true;
		}
	}

	void SetTimeInNoMoreLivesPopup(int nMin, int nSnd)
	{
	}

	/// <summary>
	/// Each target is optional: the map UI is updated only in the map scene, and the top bar and
	/// KaKaoHeartManager only when they exist.
	/// </summary>
	void SetTime (string mStr)
	{
		if(Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene) && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
		{
			if (SingletonNotCreate<CMapUIManager>.Instance != null)
			{
				SingletonNotCreate<CMapUIManager>.Instance.Set_strTextHeartTime(mStr);
			}
		}

		if(SingletonNotCreate<CGameUITopManager>.Instance != null)
		{
			SingletonNotCreate<CGameUITopManager>.Instance.Set_TextHeartTime(mStr);
		}

		if (KaKaoHeartManager.instance != null)
		{
			KaKaoHeartManager.instance.Set_TextHeartTime(mStr);
		}
	}

	void SetHeart()
	{
		if(Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene) && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
		{
			if(Label_Heart == null)
			{
				// The label is looked up by name once and cached. This throws if no
				// Text_HeartCount object with a UILabel is in the scene.
				Label_Heart = GameObject.Find("Text_HeartCount").GetComponent<UILabel>();
			}

			if(CFileManger.mcd_userInfo.iHeart_unlimited > 0 || CFileManger.mcd_userInfo.iHeart_unlimited == -999)
			{
				Label_Heart.text = string.Empty;
				// Under unlimited, the unlimited value is cleared and StartCheckTimes is called,
				// which switches to normal regeneration.
				CFileManger.mcd_userInfo.iHeart_unlimited = 0;
				StartCheckTimes();
			}else
			{
				Label_Heart.text = CFileManger.mcd_userInfo.strHeart;
			}

		}

		if(SingletonNotCreate<CGameUITopManager>.Instance != null)
		{
			if(CFileManger.mcd_userInfo.iHeart_unlimited > 0 || CFileManger.mcd_userInfo.iHeart_unlimited == -999)
			{
				SingletonNotCreate<CGameUITopManager>.Instance.Set_TextHeartCount(string.Empty);
			}else
			{
				SingletonNotCreate<CGameUITopManager>.Instance.Set_TextHeartCount(CFileManger.mcd_userInfo.strHeart);
			}
		}
	}

	/// <summary>
	/// Each flag shows that its coroutine's loop is active. Each coroutine clears the other's flag,
	/// which ends the other loop on its next check.
	/// </summary>
	bool isLoop = false;
	bool isLoop2 = false;

	/// <summary>
	/// 무제한 시간 체크. 개미하트 처럼 감소한다.
	/// 값은 초단위.
	/// </summary>
	/// <returns>The update unlimited.</returns>
	IEnumerator CorUpdateUnlimited()
	{
		if (isLoop2)
			yield break;
		
		isLoop2 = true;
		isLoop = false;
		string strResult = string.Empty;
		
		//24시간
		float fDaySec = 86400f;

		totalSecUnlimited = CFileManger.mcd_userInfo.iHeart_unlimited;
		
		while(isLoop2)
		{
			if(m_PlayCheckTimeUnlimited)
			{
				totalSecUnlimited -= Time.deltaTime;
				
				// Above one day, whole days are shown rounded up: 90000 s gives 90000/86400 = 1,
				// plus 1, so "2" days.
				if(totalSecUnlimited > fDaySec)
				{
					strResult = ((int)(totalSecUnlimited/fDaySec) + 1) + " " + CLocalizeManager.GetLocalizeText("ID_PopupEventItem_Day");

					m_strUnlimitedTime = strResult;
					SetTime (strResult);
				}else
				{
					// On expiry, StartCheckTimes runs with isLoop2 already false, so it skips
					// StopAllCoroutines and starts CorUpdate, and the break ends this loop.
					if(totalSecUnlimited <= 0)
					{
						isLoop2 = false;
						CFileManger.mcd_userInfo.iHeart_unlimited = 0;
						m_strUnlimitedTime = string.Empty;
						StartCheckTimes();
						break;
					}
					
					int _nHour = (int)(totalSecUnlimited / 3600);
					_nMinUnlimited = (int)((totalSecUnlimited - (_nHour * 3600)) / 60);	// get minutes left when there are no more hours..(60min = 1hour)
					_nSecUnlimited = (int) (totalSecUnlimited % 60);	// get seconds left
					
					// The text is rebuilt only when the whole second changes, not on every frame.
					if(_nBeforSecUnlimited != _nSecUnlimited)
					{
						_nBeforSecUnlimited = _nSecUnlimited;
						
						if(_nHour > 0)
						{
							// With hours left it shows HH:MM, and the separator alternates ':' and
							// '.' each second. For 3725 s: hour 1, minutes (3725-3600)/60 = 2,
							// second 5 is odd, so "01.02".
							if(_nSecUnlimited%2 == 0)
							{
								strResult = string.Format("{0:0#}", _nHour) + ":" + string.Format("{0:0#}", _nMinUnlimited);
							}else
							{
								strResult = string.Format("{0:0#}", _nHour) + "." + string.Format("{0:0#}", _nMinUnlimited);
							}
							
						}else
						{
							// Under an hour it shows MM:SS; "{0:0#}" pads to two digits.
							strResult = string.Format("{0:0#}", _nMinUnlimited) + ":" + string.Format("{0:0#}", _nSecUnlimited);
						}
						
						m_strUnlimitedTime = strResult;
						SetTime (strResult);
					}
				}
			}
			yield return new WaitForEndOfFrame();
		}
		yield return 0;
	}


	IEnumerator CorUpdate ()
	{
		if (isLoop)
			yield break;

		isLoop = true;
		isLoop2 = false;


		while (isLoop) {
			if (m_PlayCheckTime) {
				totalSec -= Time.deltaTime;

				// Once the interval is used up, the timer restarts at a full interval and one
				// heart is added. At five hearts that call turns m_PlayCheckTime off.
				if(totalSec <= 0)
				{
					totalSec = _nMaxTime;
					addUIHeartTime();

				}else
				{
					// For 125.4 s left: minutes 2, seconds 5, so "02:05". Intervals longer than an
					// hour show minutes above 59.
					_nMin = (int)(totalSec / 60);
					_nSec = (int)(totalSec % 60);
					
					if(_nBeforSec != _nSec)
					{
						_nBeforSec = _nSec;
						SetTime ( string.Format ("{0:0#}", _nMin) + ":" + string.Format ("{0:0#}", _nSec));
						SetTimeInNoMoreLivesPopup(_nMin, _nSec);
					}
				}
			}

			yield return 0;
		}
	}

	void saveTimerUserData()
	{
		// Stores the wall-clock time with both remaining durations, so
		// loadTimerUserDataUnlimitedTime can subtract the time that passed.
		CEncPlayerPreData.SetEncInt("saveTimeHeart", getNowTime ());
		CEncPlayerPreData.SetEncFloat ("totalSecUnlimited", totalSecUnlimited);
		CEncPlayerPreData.SetEncFloat ("totalSec", totalSec);

		// lHeartTime is the Unix second when the next heart is due. loadTimerUserData measures how
		// overdue it is.
		CFileManger.mcd_userInfo.lHeartTime = getNowTime() + (int)totalSec;

		CFileManger.SaveUserInfoFile ();
	}

	public void Set_BoosterTime()
	{
		CFileManger.mcd_CostumeData mData = SingletonNotCreate<CFileManger>.Instance.FindCostumeData (SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex ());

		if(mData == null)
		{
			_fHeartBooster = 0f;
		}else
		{
			// fHeartBooster is a percentage: 20 becomes 0.2. With no costume data the booster is
			// 0.
			_fHeartBooster = mData.fHeartBooster * 0.01f;
		}
	}

	/// <summary>
	/// 하트 시간과 현재 하트 갯수로 변경된 개수를 맞춥니다.
	/// </summary>
	void loadTimerUserData(bool bLogin)
	{
		if(CFileManger.mcd_userInfo.iHeart_unlimited > 0 || CFileManger.mcd_userInfo.iHeart_unlimited == -999)
		{
			return;
		}

		_fHeartBooster = 0f;
		// The interval is read afresh on each reconcile, so the counts below use the current
		// refresh time.
		_nMaxTime = CFileManger.mcd_userInfo.iHeart_refreshTime;
		
		if(CFileManger.mcd_userInfo.iHeart >= 5)
		{
			totalSec = _nMaxTime;
			saveTimerUserData();
			_nBeforSec = -1;
			m_PlayCheckTime = false;


			return;
		}
		
		//이전에 저장된 시간과 현재시간. (초)
		int nowTime = getNowTime();

		//놓친 시간
		long timeCalc = nowTime - (CFileManger.mcd_userInfo.lHeartTime <= 0 ? (nowTime + _nMaxTime) : CFileManger.mcd_userInfo.lHeartTime);

		int _nAddHeartCount = 0;
		int _nHeartSecond = 0;
		
		
		//놓친 시간이 마이너스 일때
		float _totalTime = CEncPlayerPreData.GetEncFloat ("totalSec", (float)_nMaxTime);
		// Zero or less means the next heart is not due yet. With the booster at 0, totalSec ends
		// up as |timeCalc|; a due time 100 s ahead gives 100.
		if (timeCalc <= 0) {
			float backStartTimet = 0;
			
			float calcT = Mathf.Abs(timeCalc);
			backStartTimet = _totalTime - calcT;

			backStartTimet += backStartTimet * _fHeartBooster;

			calcT = _totalTime - backStartTimet;;

			totalSec = calcT;
		} else {
			int isBooseter = (int)(_totalTime * _fHeartBooster);
			
			timeCalc += (long)(timeCalc * _fHeartBooster) + isBooseter;
			
			
			//놓친 시간 만큼 하트 증가.
			_nAddHeartCount = (int)(timeCalc / _nMaxTime);
			
			_nHeartSecond	= (int)(timeCalc % _nMaxTime);
			
			
			if(CFileManger.mcd_userInfo.iHeart + _nAddHeartCount >= 5)
			{
				totalSec = 0;
			}else
			{
				// The extra heart is the one that fell due at lHeartTime itself. From 1 heart that
				// gives 3 added and totalSec = 1800-400 = 1400, so 4 hearts.
				_nAddHeartCount ++;
				totalSec = _nMaxTime - _nHeartSecond;
			}
			
		}
		
		int _nResultHeartCount = CFileManger.mcd_userInfo.iHeart;
		_nResultHeartCount += _nAddHeartCount;
		
		// Totals over five are capped by SetUIHeartTime(5), which also resets totalSec to a full
		// interval.
		if(_nResultHeartCount >= 5)
		{
			SetUIHeartTime (5);
		}else
		{
			SetUIHeartTime (_nResultHeartCount);
			m_PlayCheckTime = true;
		}
	}

	void loadTimerUserDataUnlimitedTime(bool bLogin)
	{
		// Only a positive countdown other than -999 is adjusted here.
		if (CFileManger.mcd_userInfo.iHeart_unlimited <= 0 || CFileManger.mcd_userInfo.iHeart_unlimited == -999)
		{
			return;
		}

		int oldsec = CEncPlayerPreData.GetEncInt ("saveTimeHeart", getNowTime ());
		
		float saveHeartUnlimited = CEncPlayerPreData.GetEncFloat ("totalSecUnlimited", CFileManger.mcd_userInfo.iHeart_unlimited);
		
		// Wall-clock seconds since the last save are subtracted, so time spent in the background
		// uses up the unlimited period.
		saveHeartUnlimited -= getNowTime() - oldsec;
		
		// An exact -999 would read as the special unlimited value, so it is moved to -990. A
		// result of zero or less otherwise counts as no unlimited hearts.
		if(saveHeartUnlimited == -999)
		{
			saveHeartUnlimited = -990;
		}

		totalSecUnlimited = saveHeartUnlimited;
		
		CFileManger.mcd_userInfo.iHeart_unlimited = (int)totalSecUnlimited;

		CFileManger.SaveUserInfoFile();
	}
	
	void endApplication(bool isJustStop)
	{
		saveTimerUserData ();
	}

	private int getNowTime()
	{
		// Seconds since the Unix epoch in UTC, cast to int.
		return (int)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;
	}

	void OnApplicationQuit(){
		// Quitting takes the same path as going to the background.
		OnApplicationPause (true);
	}

	void OnApplicationPause(bool pause)
	{
		if (pause) {

			try{
				{
					if(Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene))
					{
						// With hearts full there is nothing to wait for, so any pending push with
						// id 4 is cancelled.
						if(CFileManger.mcd_userInfo.iHeart >= 5)
						{
							SingletonNotCreate<CLoginWrapper>.Instance.UnSet_LocalPush(4, CLocalizeManager.GetLocalizeText ("ID_LocalPush_LifeFull"));
							
						}else
						{
							endApplication(true);
							
							if(Singleton<MyPlayerPrefManager>.Instance.Get_SetupGamePush() == 1)
							{
								// The push delay covers every missing heart: with 2 hearts, 300 s
								// left and 1800 s per heart, _nDown is 3 and the delay is (300 +
								// 2*1800)*1000 = 3,900,000 ms.
								int _nDown = 5 - CFileManger.mcd_userInfo.iHeart;

								long calcTime = 0;
								
								// Delay is in milliseconds; totalSec and _nMaxTime are both in
								// seconds.
								if(_nDown == 1) 
									calcTime = (long)(totalSec * 1000);
								else
									calcTime = (long)((totalSec + (_nDown - 1) * _nMaxTime) * 1000);


								if(CFileManger.mcd_userInfo.iHeart_unlimited <= 0 || CFileManger.mcd_userInfo.iHeart_unlimited == -999) 
								{
									SingletonNotCreate<CLoginWrapper>.Instance.Set_LocalPush(4, calcTime, CLocalizeManager.GetLocalizeText ("ID_LocalPush_LifeFull"));

								}
								
							}
							
						}
					}
				}
			}catch(System.Exception e)
			{
				// Failures are only logged, so an error here never stops the pause from
				// completing.
				Debug.Log ("CHeartManager  OnApplicationPause pause = "+pause+",,,, Error = " + e);
			}
		}else{

			try{
				if(Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene))
				{
					// On resume, hearts earned and unlimited time used while away are credited
					// before the pending push is cancelled.
					loadTimerUserData(false);
					loadTimerUserDataUnlimitedTime(false);
					
					{
						SingletonNotCreate<CLoginWrapper>.Instance.UnSet_LocalPush(4, CLocalizeManager.GetLocalizeText ("ID_LocalPush_LifeFull"));
					}
				}
			}catch(System.Exception e)
			{
				Debug.Log ("CHeartManager  OnApplicationPause pause = "+pause+",,,, Error = " + e);
			}

		}
		

	}


	/// <summary>
	/// The empty override means this class runs nothing of its own when it is destroyed.
	/// </summary>
	protected override void OnDestroy ()
	{

	}
	
}
