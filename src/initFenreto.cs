using UnityEngine;

public class initFenreto : SingletonNotCreate<initFenreto>
{
#if UNITY_ANDROID
	private AndroidJavaObject curActivity;
	private string JNICall_U_DeviceID = "JNICall_U_DeviceID";
#endif

	void Awake()
	{
#if UNITY_ANDROID
		//유니티에서 위니티 플레이어를 연결하여 보유하고 있게 된다.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		curActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
#endif
		DontDestroyOnLoad (this);
		Get_DeviceID ();
	}
	
	void Get_DeviceID()
	{
#if UNITY_ANDROID
		curActivity.Call(JNICall_U_DeviceID);
#endif		
	}
	
}
