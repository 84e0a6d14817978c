/*
 * Holds the country, language and push-id values for the Android build. On startup it asks the
 * current Android activity for a device id. Its setters build a language_country code and store it
 * encrypted under MyGameInfo's language key; m_strLanguageCode ends as "en" after every method
 * here.
 */
using UnityEngine;


public class CLocaleManager : SingletonNotCreate<CLocaleManager>
{
    private AndroidJavaObject curActivity;

    string JNICall_U_CheckCountryCode = "JNICall_U_CheckCountryCode";
    string JNICall_U_DeviceID = "JNICall_U_DeviceID";

    [HideInInspector]
    public string m_strCountryCode = "US";
    [HideInInspector]
    public string m_strLanguageCode = "en";
    [HideInInspector]
    public emLocationInfo m_MyLanguageCode;

    public string dk = "-1";


    void Awake()
    {
        // DontDestroyOnLoad keeps this object, and the country code it holds, across scene loads.
        DontDestroyOnLoad(this);

        // Uses Unity's UnityPlayer class to reach the running Android activity and call the Java
        // method named in JNICall_U_DeviceID, so it needs an Android player to work.
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        curActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        curActivity.Call(JNICall_U_DeviceID); //이함수가 돌아가고 UnityJCalback 에서 QA_UpdateUserMgr 스테틱 인스턴스 존재체크
        
        m_strLanguageCode = Application.systemLanguage.ToString();
        m_strLanguageCode = SingletonNotCreate<CMainSceneManager>.Instance.Change_LangCodeISO(m_strLanguageCode);
        m_strLanguageCode = "en";
        m_MyLanguageCode = emLocationInfo.EN;
    }

    public void Call_J_O_CheckCountryCode(string mStr)
    {
        string sCD = "en_us";
        m_strLanguageCode = "en";
        m_MyLanguageCode = emLocationInfo.EN;

        // A null or empty argument keeps the previous country, "US" by default. For example, "KR"
        // stores "en_KR", while "" stores "en_US".
        if (!string.IsNullOrEmpty(mStr))
        {
            m_strCountryCode = mStr;
        }

        sCD = m_strLanguageCode + "_" + m_strCountryCode;
        CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, sCD);

    }

    public void Change_LanguageCode()
    {
        // use this function to test languagecode change
        string sCD = "en_us";
        m_strLanguageCode = "en";
        m_MyLanguageCode = emLocationInfo.EN;

        sCD = m_strLanguageCode + "_" + m_strCountryCode;
        CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, sCD);

    }

    public string Get_Locale()
    {
        string sCD = "en_us";
        m_strLanguageCode = "en";
        m_MyLanguageCode = emLocationInfo.EN;

        sCD = m_strLanguageCode + "_" + m_strCountryCode;
        return sCD;
    }

    public string Get_Locale(int localIndex)
    {
        string sCD = "en_us";
        m_strLanguageCode = "en";
        m_MyLanguageCode = emLocationInfo.EN;

        string strCD = ((emLocationInfo)localIndex).ToString();
        // The result is the name returned by Change_LangCodeName, then "_", then the country code;
        // the enum name from the line above is replaced.
        strCD = SingletonNotCreate<CMainSceneManager>.Instance.Change_LangCodeName(localIndex);
        sCD = strCD + "_" + m_strCountryCode;
        return sCD;
    }

    public void Set_Locale(int localIndex)
    {
        string sCD = Get_Locale(localIndex);
        m_strLanguageCode = "en";
        m_MyLanguageCode = emLocationInfo.EN;

        CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, sCD);
    }

    /// <summary>
    /// Stores the value given as dk, replacing the default "-1".
    /// </summary>
    public void Call_J_O_SetPushID_DK(string dk)
    {
        this.dk = dk;
    }

}
