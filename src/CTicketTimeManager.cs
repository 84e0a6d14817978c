/*
 * A persistent singleton that counts a ticket timer down in seconds, shows it in the ticket popup
 * on the map scene, and keeps local push id 5 in step with it. totalSec holds the time left. The
 * end time, in Unix seconds, goes into CFileManger.mcd_userInfo.lTicketTime and the user info
 * file. A Start_CheckTime overload or Change_CheckTime arms the countdown, and Update ticks it
 * each frame. Pause and resume save, reschedule or reload it.
 */
using UnityEngine;
using System;

public class CTicketTimeManager : Singleton<CTicketTimeManager>
{

    /// <summary>
    /// -1 is the untouched start state and -2 marks an expired timer.
    /// </summary>
    private float totalSec = -1;
    private int m_nMaxTime;

    private int m_nday;
    private int m_nhour;
    private int m_nmin;
    private int m_nsec;

	private UGUI_CustomText _UITextTimer = null;
	private UGUI_CustomText _UITextDesc = null;
	
	public bool m_PlayCheckTime = false;


    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Writes only while MapScene is loaded and the ticket popup exists, caching its two labels on
    /// first use. Callers pass hours, minutes and seconds in the three slots.
    /// </summary>
    void Set_Time(string sday, string shour, string smin)
    {
		if( Application.loadedLevelName.Equals("MapScene") &&
			( SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene &&
				SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupTicket != null ))
		{
			if( _UITextTimer == null )
				_UITextTimer = SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupTicket.GetComponent<CPopupTicket>().Get_LabelTime();
				
			if( _UITextDesc == null )
				_UITextDesc = SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupTicket.GetComponent<CPopupTicket>().Get_LabelDesc();
				
			if( _UITextTimer != null )
			{
				string sTextDesc = string.Format(CLocalizeManager.GetLocalizeText("ID_PopupTicket_Desc"), sday);
				if( _UITextDesc != null )
				{
					_UITextDesc.mText = sTextDesc;
					CLocalizeManager.LocalizeLabel(_UITextDesc, "ID_PopupTicket_Desc", sTextDesc);
				}
				
				_UITextTimer.mText = sday + " : " + shour + " : " + smin;
				
			}
		}
    }
    public void ReSet_TicketTime(int nCount)
    {
        // nCount counts days: 1 takes 86400 seconds off the remaining time.
        float allsec = nCount * (60 *60) *24;
        
		SingletonNotCreate<CLoginWrapper>.Instance.UnSet_LocalPush(5, 
                                        CLocalizeManager.GetLocalizeText("ID_LocalPush_CraftedKey"));
        // The pending push is cancelled above either way. If the days cover all the remaining
        // time, including the -1 and -2 states, the timer finishes at -2 with zeroed labels.
        if ((totalSec - allsec) <= 0)
        {
			m_PlayCheckTime = false;
            m_nhour = 0;
            m_nmin = 0;
            m_nsec = 0;
            totalSec = (float)-2;

			Set_Time("00","00","00");

            saveTimerUserData();

        }
        else
        {
            totalSec = totalSec - allsec;
            // For example, 100000 s minus one day leaves 13600 s: 3 h, 46 min, 40 s, and a push
            // 13600000 ms out.
            m_nhour = (int)(totalSec / 3600);
            m_nmin = (int)((totalSec - m_nhour * 3600)/60);
            m_nsec = (int)(totalSec % 60);


            long lpushtime = ((long)(totalSec))*1000;
            SingletonNotCreate<CLoginWrapper>.Instance.Set_LocalPush(5, lpushtime, 
                                        CLocalizeManager.GetLocalizeText("ID_LocalPush_CraftedKey"));


            saveTimerUserData();
        }
        
    }
	
    public void Pause_CheckTime()
    {
		m_PlayCheckTime = false;
    }
		
	
    public void Change_CheckTime(long lTime)
    {
	// If the boss type at the player's highest stage (index clamped into the list) is 0, the
	// ticket is cleared, the episode flag is set to "0" and counting stops.
	if(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CRule.OutOfRangeGetInt(CFileManger.mcd_userInfo.iStage_max - 1, SingletonNotCreate<CFileManger>.Instance.listStageMapInfo)].iBoss_Type == 0)
        {
            CFileManger.mcd_userInfo.lTicketTime = 0;
            CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew,"0");
            m_PlayCheckTime = false;
            return;
        }

        // Here lTime is an absolute end time in Unix seconds, so the time left is that value minus
        // now.
        CFileManger.mcd_userInfo.lTicketTime = lTime;

        totalSec = lTime - (long)(getNowTime());
        m_PlayCheckTime = true;
        return;
    }

    public void Start_CheckTime(long lTime)
    {
	if(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CRule.OutOfRangeGetInt(CFileManger.mcd_userInfo.iStage_max - 1, SingletonNotCreate<CFileManger>.Instance.listStageMapInfo)].iBoss_Type == 0)
        {
            CFileManger.mcd_userInfo.lTicketTime = 0;
            CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew,"0");
            m_PlayCheckTime = false;
            return;
        }
        // Here lTime is a duration, so the stored end time is now plus lTime.
        CFileManger.mcd_userInfo.lTicketTime = getNowTime() + (int)lTime;

        totalSec = lTime;
        m_PlayCheckTime = true;
    }

    public void Start_CheckTime(int nCount = 0)
    {
        // This overload indexes without clamping, so iStage_max must be from 1 to the list's
        // count.
        if(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max - 1].iBoss_Type == 0)
        {
            CFileManger.mcd_userInfo.lTicketTime = 0;
            CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew,"0");
            return;
        }

        loadTimerUserData(nCount);

        if (totalSec > 0)
        {
            long lpushtime = ((long)(totalSec))*1000;
            SingletonNotCreate<CLoginWrapper>.Instance.Set_LocalPush(5, lpushtime,
		            CLocalizeManager.GetLocalizeText("ID_LocalPush_CraftedKey"));
        }
		
		m_PlayCheckTime = true;
    }
	
	public bool Get_EpisodeOpen()
	{
		bool bEpisodeOpen = false;
		
		if( totalSec == -2 )
			bEpisodeOpen = true;
		
		return bEpisodeOpen;
	}
	
	public bool Get_InMapEpisodeOpen()
	{
		bool bInMapEpisodeOpen = false;
		
		// Also true for any value below -1, such as a countdown that ran past zero while no popup
		// existed, because Update resets to -2 only when the popup is present.
		if( totalSec < -1 )
			bInMapEpisodeOpen = true;
		
		return bInMapEpisodeOpen;
	}

    public float Get_TotalSec()
    {
        return totalSec;
    }

    public void Save_ServerToTicketTime(int ntime)
    {
        int nh = (int)(ntime / 3600f);
        int nm = (int)((ntime - nh * 3600f) / 60);
        int ns = (int)((int)ntime % 60);
        // Non-positive times are stored as 0, next to the current Unix time, in PlayerPrefs.
        if (ntime <= 0) { nm = 0; ns = 0; ntime = 0; }
        PlayerPrefs.SetString("TicketSaveTime", string.Format("{0}",getNowTime()));
        PlayerPrefs.SetFloat("TicketTotalSec", (float)ntime);
        PlayerPrefs.Save();

	}


    public void saveTimerUserData()
    {

        // Stores an absolute end time, so the -2 state becomes two seconds before now and reads
        // back as expired in loadTimerUserData.
        CFileManger.mcd_userInfo.lTicketTime = getNowTime() + (int)totalSec;

        CFileManger.SaveUserInfoFile();
    }
	public void Init_Tickettime()
	{
		totalSec =  -2;
		saveTimerUserData();
		SingletonNotCreate<CLoginWrapper>.Instance.UnSet_LocalPush(5, 
                                        CLocalizeManager.GetLocalizeText("ID_LocalPush_CraftedKey"));
	}
    private void loadTimerUserData(int nCount)
    {

        int nallsec = 0;

        nallsec = nCount * 86400; // 일단위.

        // The maximum duration comes from element 1 of the entry for the episode after the one at
        // the player's highest stage.
        int nEpiodeCount = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CRule.OutOfRangeGetInt(CFileManger.mcd_userInfo.iStage_max - 1, SingletonNotCreate<CFileManger>.Instance.listStageMapInfo)].iEpisode_Number + 1;
		m_nMaxTime = SingletonNotCreate<CFileManger>.Instance.GetUserInfoEpisodeListOne(nEpiodeCount)[1].AsInt;

        int ntimeSec = getNowTime();
		
        // A stored end of 0 or less counts as a fresh timer ending m_nMaxTime seconds from now.
        // For example, an end 5000 s ahead gives ndiffSec -5000 and totalSec 5000.
        long ndiffSec = ntimeSec - (CFileManger.mcd_userInfo.lTicketTime <= 0 ? ntimeSec + m_nMaxTime : CFileManger.mcd_userInfo.lTicketTime);


        if(ndiffSec < 0)
        {
            totalSec = (float)Mathf.Abs((float)ndiffSec) - nallsec;
        }
        else
        {
            totalSec = (float)-2;
        }

        m_PlayCheckTime = true;

    }


    private int getNowTime()
    {
        return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;
    }


    void Update()
    {
		if( m_PlayCheckTime == true )
		{
			// The countdown runs even without the popup, but expiry and the label refresh happen
			// only while the popup exists.
			totalSec -= Time.deltaTime;
			
			if( SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupTicket != null )
			{
				if (totalSec <= 0)
				{
					m_PlayCheckTime = false;
					m_nhour = 0;m_nmin = 0;m_nsec = 0;
					totalSec = (float)-2;
					
					Set_Time("00","00","00");
					
					saveTimerUserData();
				}
				else
				{
					m_nhour = (int)(totalSec / 3600);
					m_nmin = (int)((totalSec - m_nhour * 3600)/60);
					m_nsec = (int)(totalSec % 60);
					
					// The 0# format pads to two digits, so 5 prints as 05.
					string shour = string.Format("{0:0#}", m_nhour);
					string smin = string.Format("{0:0#}", m_nmin);
					string ssec = string.Format("{0:0#}", m_nsec);
					
					Set_Time(shour,smin,ssec);
				}
			}
			
		}	
    }


    private void endApplication(bool isJustStop)
    {
        // Skips saving while totalSec is still -1, so a timer that never started writes no end
        // time.
        if (totalSec != (float)-1)
            saveTimerUserData();
    }

    private void OnApplicationQuit()
    {
        OnApplicationPause(true);
    }
    private void OnApplicationPause(bool pause)
    {
		// Nothing happens until the main scene has loaded user info.
		if( SingletonNotCreate<CMainSceneManager>.Instance.m_bInitUserInfo == false )
			return;

        if (pause == true)
        {

            // On pause, the push is set for the time left, in milliseconds, but only in MapScene
            // with game push enabled and the episode flag at "1".
            if(Application.loadedLevelName.Equals("MapScene") == true &&
                Singleton<MyPlayerPrefManager>.Instance.Get_SetupGamePush() == 1 &&
                CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew,"0").Equals("1") && (totalSec > 0))
            {
                long lpushtime = ((long)(totalSec))*1000;
                SingletonNotCreate<CLoginWrapper>.Instance.Set_LocalPush(5, lpushtime,
                                    CLocalizeManager.GetLocalizeText("ID_LocalPush_CraftedKey"));
            }


            if(CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew,"0").Equals("1"))
            {
                endApplication(true);
            }

        }
        else
        {
            // On resume, the push is cancelled and the timer reloads from the saved end time, so
            // time spent away is counted.
            SingletonNotCreate<CLoginWrapper>.Instance.UnSet_LocalPush(5, 
                                        CLocalizeManager.GetLocalizeText("ID_LocalPush_CraftedKey"));

            if(CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew,"0").Equals("1"))
            {
                loadTimerUserData(0);
            }

        }
    }


	/// <summary>
	/// Left empty, so the base Singleton OnDestroy does not run.
	/// </summary>
	protected override void OnDestroy() { }
}
