/*
 * Counts down the remaining infinity-mode time kept in the file manager and sends a text form of
 * it to the map scene. StartCheckTimes restarts the single CorUpdate loop. Each second that loop
 * takes one from m_lIndunSecond and shows the largest nonzero unit, or "∞" when the unlimited flag
 * is 1. When the count reaches zero, the map's infinity view is closed. OnApplicationPause
 * subtracts the time spent paused, and the object survives scene loads so the count keeps running.
 */
using UnityEngine;
using System.Collections;

public class CInfinityTimer : SingletonNotCreate< CInfinityTimer >
{
    /// <summary>
    /// isLoop is true while a CorUpdate loop runs; m_PlayCheckTime decides whether that loop
    /// counts.
    /// </summary>
    private bool        isLoop          = false;
    private bool        m_PlayCheckTime = false;
    /// <summary>
    /// Last seconds value shown; the text is rebuilt only when this changes.
    /// </summary>
    private int         _nBeforSec      = -1;

    private int         _nDay;
    private int         _nHour;
    private int         _nMin;
    private int         _nSec;
    private int         _nSaveTime;
    private float       _fSaveDeltaTime;


    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Stops the loop and clears the flags, so the next StartCheckTimes begins with a fresh
    /// one-second accumulator.
    /// </summary>
    public void Init_Loop()
    {
        StopAllCoroutines();

        _fSaveDeltaTime     = 0;
        isLoop              = false;
        m_PlayCheckTime     = false;
    }

    /// <summary>
    /// A running loop is stopped first, because CorUpdate exits at once while isLoop is still true.
    /// </summary>
    public void StartCheckTimes()
    {
        if (isLoop)
        {
            StopAllCoroutines();

            _fSaveDeltaTime = 0;
            isLoop          = false;
            m_PlayCheckTime = false;
        }

        m_PlayCheckTime = true;
        StartCoroutine(CorUpdate());
    }
    private void EndInfinityTime()
    {
        // The loop keeps running after this point but no longer counts, because m_PlayCheckTime is
        // false.
        m_PlayCheckTime = false;

        if (Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene) && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene && SingletonNotCreate<CMapManager>.Instance != null)
            SingletonNotCreate<CMapManager>.Instance.Close_Infinity();
    }

    /// <summary>
    /// Like EndInfinityTime, this acts only in the map scene with the map manager present.
    /// Elsewhere the time still counts but nothing is shown.
    /// </summary>
    private void SetTime(string mStr)
    {
        if (Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene) && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene && SingletonNotCreate<CMapManager>.Instance != null)
            SingletonNotCreate<CMapManager>.Instance.Set_InfinityTime(mStr);
    }

    private IEnumerator CorUpdate()
    {
        if (isLoop)
            yield break;

        isLoop = true;
        while (isLoop)
        {
            if(m_PlayCheckTime == true)
            {
                if( SingletonNotCreate< CFileManger >.Instance.m_nIndunUnlimited == 1 )
                {
                    SetTime( "∞" );
                }
                else
                {
                    _fSaveDeltaTime += Time.deltaTime;
                    // The accumulator resets to 0 instead of keeping the excess, so any fraction
                    // beyond one second is dropped.
                    if (_fSaveDeltaTime > 1)
                    {
                        _fSaveDeltaTime = 0;

                        SingletonNotCreate<CFileManger>.Instance.m_lIndunSecond--;
                        if (SingletonNotCreate<CFileManger>.Instance.m_lIndunSecond <= 0)
                        {
                            EndInfinityTime();
                        }
                        else
                        {
                            // Splits the remaining seconds into days, hours, minutes and seconds;
                            // for example, 90061 gives 1 day, 1 hour, 1 minute and 1 second.
                            _nDay = (int)(SingletonNotCreate<CFileManger>.Instance.m_lIndunSecond / 86400.0f);
                            _nHour = (int)((SingletonNotCreate<CFileManger>.Instance.m_lIndunSecond - (_nDay * 86400.0f)) / 3600.0f);
                            _nMin = (int)((SingletonNotCreate<CFileManger>.Instance.m_lIndunSecond - (_nDay * 86400.0f) - (_nHour * 3600.0f)) / 60.0f);
                            _nSec = (int)((SingletonNotCreate<CFileManger>.Instance.m_lIndunSecond) % 60.0f);


                            if (_nBeforSec != _nSec)
                            {
                                _nBeforSec = _nSec;

                                // Only the largest nonzero unit is shown. It is padded to two
                                // digits by "{0:0#}" (5 becomes "05") and followed by the Korean
                                // word for that unit.
                                if (_nDay > 0)
                                {
                                    SetTime(string.Format("{0:0#}", _nDay) + "일 동안");
                                }
                                else if (_nHour > 0)
                                {
                                    SetTime(string.Format("{0:0#}", _nHour) + "시간 동안");
                                }
                                else if (_nMin > 0)
                                {
                                    SetTime(string.Format("{0:0#}", _nMin) + "분 동안");
                                }
                                else
                                {
                                    SetTime(string.Format("{0:0#}", _nSec) + "초 동안");
                                }
                            }
                        }

                    }
                }


            }
            yield return 0;
        }
    }

    /// <summary>
    /// On pause, the current time from the main scene manager is saved. On resume, the difference
    /// is subtracted from the remaining seconds unless time is unlimited. A result at or below zero
    /// ends the countdown on the next one-second tick.
    /// </summary>
    void OnApplicationPause(bool pause)
    {

        if (pause)
        {
            if (isLoop && m_PlayCheckTime)
            {
                _nSaveTime = SingletonNotCreate< CMainSceneManager >.Instance.getNowTime();
            }
        }
        else
        {
            if (isLoop && m_PlayCheckTime)
            {
                int nowTime = SingletonNotCreate< CMainSceneManager >.Instance.getNowTime();
                int nTemp = nowTime - _nSaveTime;

                if (SingletonNotCreate<CFileManger>.Instance.m_nIndunUnlimited == 0)
                {
                    SingletonNotCreate<CFileManger>.Instance.m_lIndunSecond = SingletonNotCreate<CFileManger>.Instance.m_lIndunSecond - nTemp;
                }
            }
        }
    }
}
