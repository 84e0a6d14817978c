using UnityEngine;

public class CAccelerometerManager : SingletonNotCreate<CAccelerometerManager>
{
#if UNITY_ANDROID
	private AndroidJavaObject curActivity;
	private string JNICall_U_CheckAccelerometerRotation = "JNICall_U_CheckAccelerometerRotation";
	
#endif
	private bool m_bAccelerometerRotationAuto = false;

	void Awake()
	{
#if UNITY_ANDROID
		//유니티에서 위니티 플레이어를 연결하여 보유하고 있게 된다.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		curActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		curActivity.Call (JNICall_U_CheckAccelerometerRotation);
#endif
		DontDestroyOnLoad (gameObject);
	}

	public void Change_Orientation(bool mbAuto)
	{
	}

	#region OnlyChange Portrait
	public void OnlyChange_Portrait()
	{
		Screen.orientation = ScreenOrientation.Portrait;
	}
	#endregion

	public void Change_Portrait()
	{
		if( m_bAccelerometerRotationAuto )
				Screen.orientation = ScreenOrientation.Portrait;
	}

	#region Java 에게 받은 Auto의 ON OFF
	public void Call_J_O_CheckAccelerometerRotation(string mStr) //내가 가진 데이터 확인
	{
		if( Application.loadedLevelName.Equals("PrologScene") )
		{
			Screen.orientation = ScreenOrientation.Portrait;
			return;
		}
		if( mStr.Equals("ON") )
		{
			m_bAccelerometerRotationAuto = true;
			Screen.orientation = ScreenOrientation.AutoRotation;
		}
		else
		{
			m_bAccelerometerRotationAuto = false;
			Screen.orientation = Screen.orientation;
		}
	}
    #endregion

	public void Change_Auto(string mStr)
	{
		if (Application.loadedLevelName.Equals ("PrologScene")) {
			Screen.orientation = ScreenOrientation.Portrait;
			return;
		}
		if (mStr.Equals("ON"))
		{	
			Screen.orientation = ScreenOrientation.AutoRotation;
		}
		else 
		{
			Screen.orientation = Screen.orientation;
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
    #region OnApplicationPause
	void OnApplicationPause(bool pause)
	{
		if(pause)
		{
		}
		else
		{
#if UNITY_ANDROID
			curActivity.Call(JNICall_U_CheckAccelerometerRotation);
#endif
		}
	}

	#endregion
	
}
