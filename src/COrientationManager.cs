/*
 * Tracks screen and device orientation for the whole game, and the object survives scene loads.
 * Update polls Unity each frame and raises the static OnScreenChangeEvent or OnDeviceChangeEvent
 * when a value changes. Static helpers turn the last recorded device orientation into a Z
 * rotation.
 */
using UnityEngine;

public class COrientationManager : Singleton<COrientationManager>
{
	public delegate void ScreenChangeEvent(emOrientation type);
	public delegate void DeviceChangeEvent (emDeviceOrientation type);

	ScreenOrientation _prevScreenOrientation;

	public static ScreenOrientation CurScreenOrientation;
	public static DeviceOrientation CurDeviceOrientation;

	public static ScreenChangeEvent OnScreenChangeEvent;
	public static DeviceChangeEvent OnDeviceChangeEvent;

	void Awake ()
	{
		//  초기화.
		_prevScreenOrientation = Screen.orientation;
		CurScreenOrientation = Screen.orientation;
		// Starts as Portrait regardless of the real device, so the first upright reading that
		// differs fires a device event.
		CurDeviceOrientation = DeviceOrientation.Portrait;
		
		DontDestroyOnLoad(this);
	}
	
	void Start () {}
	
	void Update ()
	{
		if ( (_prevScreenOrientation != Screen.orientation) )
		{
			_prevScreenOrientation = Screen.orientation;
			
			if(OnScreenChangeEvent != null)
			{
				OnScreenChangeEvent(CUtil.GetOrientationType());				
			}
		}
		
		// Unknown, FaceUp and FaceDown are ignored, so laying the device flat keeps the last
		// upright orientation.
		if(Input.deviceOrientation != DeviceOrientation.Unknown &&
		   Input.deviceOrientation != DeviceOrientation.FaceUp &&
		   Input.deviceOrientation != DeviceOrientation.FaceDown &&
		   CurDeviceOrientation != Input.deviceOrientation)
		{
			CurDeviceOrientation = Input.deviceOrientation;
			
			if(OnDeviceChangeEvent != null)
			{
				OnDeviceChangeEvent(CUtil.GetDeviceOrientationType());
			}
		}
	}

	public static Quaternion GetRotation()
	{
		if(CurDeviceOrientation == DeviceOrientation.Portrait)
		{
			return Quaternion.Euler(0, 0, 0);
		}		

		if(CurDeviceOrientation == DeviceOrientation.LandscapeRight)
		{
			// Maps LandscapeRight to 90 and LandscapeLeft to 270. GetAngleZ uses the opposite
			// pairing, and GetAngle matches this method.
			return Quaternion.Euler(0, 0, 90);
		}		
		
		if(CurDeviceOrientation == DeviceOrientation.PortraitUpsideDown)
		{
			return Quaternion.Euler(0, 0, 180);
		}		
		
		if(CurDeviceOrientation == DeviceOrientation.LandscapeLeft)
		{
			return Quaternion.Euler(0, 0, 270);
		}				
		
		//	기본 값.
		return	Quaternion.Euler(0, 0, 0);
	}

	public static float GetAngleZ()
	{
		if(CurDeviceOrientation == DeviceOrientation.Portrait)
		{
			return 0;
		}
		
		if(CurDeviceOrientation == DeviceOrientation.LandscapeLeft)
		{
			return 90;
		}		
		
		if(CurDeviceOrientation == DeviceOrientation.PortraitUpsideDown)
		{
			return 180;
		}		
		
		if(CurDeviceOrientation == DeviceOrientation.LandscapeRight)
		{
			return 270;
		}				
		
		//	기본 값.
		return	0;
	}

	public static Vector3 GetAngle(Vector3 curVec)
	{
		if(CurDeviceOrientation == DeviceOrientation.Portrait)
		{
			return CUtil.GetVector3(0, 0, 0);
		}		
		
		if(CurDeviceOrientation == DeviceOrientation.LandscapeRight)
		{
			return CUtil.GetVector3(0, 0, 90);
		}		
		
		if(CurDeviceOrientation == DeviceOrientation.PortraitUpsideDown)
		{
			return CUtil.GetVector3(0, 0, 180);	
		}		
		
		if(CurDeviceOrientation == DeviceOrientation.LandscapeLeft)
		{
			return CUtil.GetVector3(0, 0, 270);
		}				
		
		//	기본 값.
		return	CUtil.GetVector3(0, 0, curVec.z);
	}
}
