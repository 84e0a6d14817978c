/*
 * Drives the snapshot scene's live camera view and photo capture. Start prefers device index 1 and
 * falls back to index 0, builds a WebCamTexture, shows it on _texture and plays it, and a
 * coroutine then sizes the preview. Update rotates the preview every frame from the video rotation
 * angle and the screen orientation, mirrored for the front device. OnPicture renders the logo,
 * webcam and character cameras into one render texture, reads it into _screenShot, shows it on
 * _texture2 and stops the webcam. SaveScreenShot writes a PNG under a timestamped name and reports
 * the result to a callback. OnChangeClikc swaps devices and rebuilds the texture through
 * RenewalCamera.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using LitJson;



public class CSnapShotWebcamManager : SingletonNotCreate< CSnapShotWebcamManager >
{
	[SerializeField]
	Camera		_webCamera;
	[SerializeField]
	Camera		_characterCamera;
	[SerializeField]
	Camera		_logoCamera;
	[SerializeField]
	UITexture	_texture;
	[SerializeField]
	UITexture	_texture2;
	[SerializeField]
	UITexture	_textureLogo;
	
	string		_filename	= string.Empty;
	string		_strDeviceName	= string.Empty;
	/// <summary>
	/// Stays null when no usable device is found; Update, WebCamStop and WebCamPause do nothing
	/// while it is null.
	/// </summary>
	WebCamTexture	_wct;
	/// <summary>
	/// Index 1 is used as the front device and index 0 as the back device.
	/// </summary>
	WebCamDevice[]	_devices;
	Texture2D	_screenShot;
	float	_screenShotAngle	= 0f;
    
	/// <summary>
	/// Requested size and frame rate for the next WebCamTexture, filled by SetFrontCamera or
	/// SetBackSideCamera.
	/// </summary>
	int			_nwidthCam;
	int			_nheightCam;
	int			_nrequestedFPS;
	bool		_bIsFront;

	Quaternion	_quatBaseRotation;


	public Camera LogoCam {
		get { return _logoCamera; }
	}

	public UITexture LogoTexture {
		get { return _textureLogo; }
	}

	public Texture2D ScreenShot {
		get { return _screenShot; }
	}

	public float ScreenShotAngle {
		get { return _screenShotAngle; }
	}

	void Awake()
	{
		Input.multiTouchEnabled = true;
		Screen.orientation = ScreenOrientation.Portrait;
	}

	/// <summary>
	/// Only in portrait is the web camera's orthographic size changed, to a fixed value for each
	/// screen type; landscape or an unlisted type keeps the current size.
	/// </summary>
	public void Init_CameraSetting( Camera camera, bool isPortrait )
	{
		if( isPortrait )
		{
			if( CScreenManager.Instance.m_ScreenType == emScreen.Screen16x9 )
				_webCamera.orthographicSize = 1f;
			else if( CScreenManager.Instance.m_ScreenType == emScreen.Screen16x10 )
				_webCamera.orthographicSize = 0.9f;
			else if( CScreenManager.Instance.m_ScreenType == emScreen.Screen3x2 )
				_webCamera.orthographicSize = 0.84f;
		
			else if( CScreenManager.Instance.m_ScreenType == emScreen.Screen4x3 )
				_webCamera.orthographicSize = 1f;
			else if( CScreenManager.Instance.m_ScreenType == emScreen.Screen5x3 )
				_webCamera.orthographicSize = 0.94f;
			else if( CScreenManager.Instance.m_ScreenType == emScreen.Screen71x40 )
				_webCamera.orthographicSize = 0.995f;
			else if( CScreenManager.Instance.m_ScreenType == emScreen.Screen1080x1776 )
				_webCamera.orthographicSize = 0.92f;
			else if( CScreenManager.Instance.m_ScreenType == emScreen.Screen74x45 )
				_webCamera.orthographicSize = 0.92f;
			else if( CScreenManager.Instance.m_ScreenType == emScreen.Screen1080x1803 )
				_webCamera.orthographicSize = 0.935f;
			else if( CScreenManager.Instance.m_ScreenType == emScreen.Screen800x1205 )
				_webCamera.orthographicSize = 0.84f;
			else if( CScreenManager.Instance.m_ScreenType == emScreen.Screen1200x1824 )
				_webCamera.orthographicSize = 0.855f;
			else if( CScreenManager.Instance.m_ScreenType == emScreen.Screen1440x2392 )
				_webCamera.orthographicSize = 0.931f;
			else if( CScreenManager.Instance.m_ScreenType == emScreen.Screen8x5 )
				_webCamera.orthographicSize = 0.9f;
			else if( CScreenManager.Instance.m_ScreenType == emScreen.Screen80x47 )
				_webCamera.orthographicSize = 0.955f;
			else if( CScreenManager.Instance.m_ScreenType == emScreen.Screen1184x768 )
				_webCamera.orthographicSize = 0.866f;
			else if( CScreenManager.Instance.m_ScreenType == emScreen.Screen1232x800 )
				_webCamera.orthographicSize = 0.864f;
			else if( CScreenManager.Instance.m_ScreenType == emScreen.Screen1532x2560 )
				_webCamera.orthographicSize = 0.937f;
			else if( CScreenManager.Instance.m_ScreenType == emScreen.Screen1920x1128 )
				_webCamera.orthographicSize = 0.86f;
		}
	}

	void OnDestroy()
	{
		// Drops every cached reference before UnloadUnusedAssets so the textures can be freed.
		_webCamera				= null;
		_characterCamera		= null;
		_logoCamera				= null;
		_texture				= null;
		_textureLogo			= null;
		
		_wct			= null;
		_devices		= null;
		_screenShot		= null;
		
		Resources.UnloadUnusedAssets();
	}

	public void Start()
	{
		CMainSceneManager.Instance.Show_Indicator(false, false);

		_devices	= WebCamTexture.devices;

		// With no devices Start returns before creating _wct, and the preview stays idle.
		if(CRule.IsNullOrEmpty(_devices))
		{
			return;
		}

		// Short-circuit: the back device is tried only if the front one fails, and Start stops if
		// both fail.
		if( SetFrontCamera() == false && SetBackSideCamera() == false )
			return;

		// Overwrites the swapped size chosen by SetFrontCamera or SetBackSideCamera: a 1080x1920
		// screen requests 540x960 here, while RenewalCamera later requests 960x540.
		_nwidthCam	= (int)(Screen.width * 0.5f);
		_nheightCam	= (int)(Screen.height * 0.5f);
		_wct	= new WebCamTexture(_strDeviceName, _nwidthCam, _nheightCam, _nrequestedFPS);
		
		_texture.mainTexture = _wct;
		
		StartCoroutine(CorWebCamPlay());
	}
	


	void Update()
	{
		if(null == _wct)
			return;

		// Rotation is recomputed every frame, so an orientation change is followed without extra
		// events.
		_texture.transform.rotation	= Quaternion.Euler(GetWabcamTextureEuler());
	}
	
	



	public void OnPicture()
	{
		StartCoroutine(TakePicture());
	}
	

	
	/// <summary>
	/// If only one device exists, SetFrontCamera fails and the old settings stay, so RenewalCamera
	/// reopens the same device.
	/// </summary>
	public void OnChangeClikc()
	{
		_texture.enabled	= true;
		
		if(_bIsFront)
			SetBackSideCamera();
		else
			SetFrontCamera();
		
		RenewalCamera();
	}
	
	
	
	public void OnExitClick()
	{
		CSnapShotSceneManager.Instance.OnExitRequest();
	}



	/// <summary>
	/// Stops the webcam and the character animations, resets shared game state and switches to the
	/// map scene.
	/// </summary>
	public void ExitSnapShot()
	{
		WebCamStop();
		CSnapShotSceneManager.Instance.StopCharacterAnimations();
		CMainSceneManager.Instance.Show_Indicator(true, false);

		Singleton<MyInfo>.Instance.iResult_Index = 0;
		CMainSceneManager.Instance.m_bShowMapEffect = false;
		Singleton<MyGameInfo>.Instance.isBeforGameScene = true;
		SceneManager.SwitchScene (SceneManager.strSceneNameMapScene);
	}
	
	
	
	
	
	
	
	
	//PRIVATE FUNCTION ==============================================================================================
	IEnumerator CorWebCamPlay()
	{
		float start	= Time.realtimeSinceStartup;
		// Play is called only after this yield, and then the fit coroutine runs to completion.
		yield return _wct;
		_wct.Play();

		yield return StartCoroutine(CorFitWebCamTextureToScreen());
	}



	void WebCamStop()
	{
		if(null == _wct)
			return;
		
		_wct.Stop();
	}
	
	
	
	void WebCamPause()
	{
		if(null == _wct)
			return;
		
		_wct.Pause();
	}
	







	/// <summary>
	/// Returns false and keeps the previous settings when CRule.OutOfRange reports index 1 out of
	/// range; otherwise it requests half the screen with the sides swapped, at 12 fps.
	/// </summary>
	bool SetFrontCamera()
	{
		if(CRule.OutOfRange(1, _devices))
			return false;
		
		_strDeviceName	= _devices[1].name;
		
		_nwidthCam		= (int)(Screen.height * 0.5f);
		_nheightCam		= (int)(Screen.width * 0.5f);
		_nrequestedFPS	= 12;
		_bIsFront		= true;
		
		return true;
	}
	
	
	
	
	/// <summary>
	/// Same as SetFrontCamera, but for index 0, and marks the back device.
	/// </summary>
	bool SetBackSideCamera()
	{
		if(CRule.OutOfRange(0, _devices))
			return false;
		
		_strDeviceName	= _devices[0].name;
		
		_nwidthCam		= (int)(Screen.height * 0.5f);
		_nheightCam		= (int)(Screen.width * 0.5f);
		_nrequestedFPS	= 12;
		_bIsFront		= false;
		
		return true;
	}
	
	
	
	
	
	IEnumerator CorFitWebCamTextureToScreen()
	{
		float	delay	= 0.0f;
		// Waits while the delivered size is square and both sides are under 320, for about 3
		// seconds of real time at most. After that it falls back to 640x480.
		while( _wct.width == _wct.height && _wct.width < 320 && _wct.height < 320 && delay < 3)
		{
			delay	+= RealTime.deltaTime;
			yield return null;
		}
		
		// On timeout only the requested size is changed; the displayed size below uses 640x480 in
		// place of the reported size.
		if(delay > 3)
		{
			_wct.requestedWidth = 640;
			_wct.requestedHeight= 480;
		}
		
		_texture.width	= delay > 3 ? _wct.requestedWidth : _wct.width;
		_texture.height	= delay > 3 ? _wct.requestedHeight : _wct.height;

		// Short side over long side, so the ratio is at most 1 in either orientation.
		float textureAspectRev = _texture.width < _texture.height ? (float)_texture.width / (float)_texture.height : (float)_texture.height / (float)_texture.width;

		// The width is fixed at 1280 and the height follows the ratio: 640x480 gives 0.75 and
		// 1280x960, and 1280x720 gives 1280x720.
		_texture.width = 1280;
		_texture.height = (int)(1280*textureAspectRev);
	}
	
	
	
	/// <summary>
	/// Rebuilds the texture from the current device fields, which is how a device switch takes
	/// effect.
	/// </summary>
	public void RenewalCamera()
	{
		WebCamStop();
		_wct		= null;

		_texture.mainTexture	= null;

		_wct			= new WebCamTexture(_strDeviceName, _nwidthCam, _nheightCam, _nrequestedFPS);
		_texture.mainTexture	= _wct;
		
		StartCoroutine(CorWebCamPlay());
	}
	
	
	IEnumerator TakePicture()
	{
		// Waits for the end of the frame so the capture starts after the current frame has been
		// drawn.
		yield return new WaitForEndOfFrame();
				
		int				width		= Screen.width;
		int				height		= Screen.height;
		
		RenderTexture	rt			= new RenderTexture(width, height, 24);
		_screenShot					= new Texture2D(width, height, TextureFormat.ARGB32, false);

		_webCamera.targetTexture		= rt;
		_characterCamera.targetTexture	= rt;
		CSnapShotSceneManager.Instance.RepositionLogo();
		// The logo is repositioned before its camera renders, and its camera is enabled only for
		// the capture.
		_logoCamera.targetTexture		= rt;
		_logoCamera.enabled				= true;
		// The three cameras render into the shared texture in this order: logo, webcam,
		// characters; what stays visible depends on each camera's clear flags.
		_logoCamera.Render();

		_webCamera.Render();
		_characterCamera.Render();
		

		yield return new WaitForSeconds( 0.25f );

		_logoCamera.enabled			= false;
		// ReadPixels reads from RenderTexture.active, so rt has to be made active first.
		RenderTexture.active		= rt;
		
		_screenShot.ReadPixels(new Rect(0, 0, (float)width, (float)height), 0, 0);

		yield return new WaitForSeconds( 0.05f );

		// A rotation of 0 degrees takes the right-angle path with cos 1 and sin 0, which returns a
		// same-sized RGBA32 copy.
		_screenShot					= RotateTexture(_screenShot, 0);
		_texture2.mainTexture		= _screenShot;
		// Matched to the preview: with a _texture width of 1280 and a 1080x1920 screen, this gives
		// 1280*1080/1920 = 720 wide and 1280 high.
		_texture2.width				= _texture.width * width / height;
		_texture2.height			= _texture.width;

		_screenShotAngle			= COrientationManager.GetAngleZ();

		// Clearing the targets sends the cameras back to the screen before the render texture is
		// destroyed.
		RenderTexture.active		= null;
		_webCamera.targetTexture 	= null;
		_characterCamera.targetTexture = null;
		_logoCamera.targetTexture	= null;
		
		
		
		MonoBehaviour.DestroyImmediate(rt);
		CSnapShotSceneManager.Instance.SetVisibilityOfCharacterController(false);
		CSnapShotSceneManager.Instance.CallPopupSnapShot();
		WebCamStop();
	}
	
	
	
	
	public bool IsScreenShotOn()
	{
		// A picture counts as shown while _texture2 holds a texture; ClearScreenShot clears it.
		return (null != _texture2.mainTexture);
	}
	
	
	
	public void ClearScreenShot()
	{
		_screenShot					= null;
		_texture2.mainTexture		= null;
		CSnapShotSceneManager.Instance.SetVisibilityOfCharacterController(true);
	}
	
	
	
	


	/// <summary>
	/// A null image, an empty PNG, an empty name or a failed write each call callback(false) and
	/// return. Success calls callback(true) and then releases _screenShot, not the image argument.
	/// </summary>
	public void SaveScreenShot(Texture2D image, CLoginWrapper.OnClickSaveScreenShot callback)
	{
		if(null == image)
		{
			if(null != callback)
				callback(false);
			
			return;
		}
		
		
		byte[]	encodedBytes		=  image.EncodeToPNG();
		
		if(CRule.IsNullOrEmpty(encodedBytes))
		{
			if(null != callback)
				callback(false);
			
			return;
		}
		
		String	strSnapName	= GetSnapShotName(Screen.width, Screen.height);
		// The name is stored on the main scene manager before it is checked for emptiness.
		CMainSceneManager.Instance.m_strSnapShotName = strSnapName;
		if(string.IsNullOrEmpty(strSnapName))
		{
			if(null != callback)
				callback(false);
			
			return;
		}
		
		try{
			System.IO.File.WriteAllBytes(strSnapName, encodedBytes);
		}catch(Exception err){
			Debug.LogError(err.ToString());
			if(null != callback)
				callback(false);
			
			return;
		}
		
		if(null != callback)
			callback(true);
		
		encodedBytes	= null;
		MonoBehaviour.DestroyImmediate(this._screenShot);
		this._screenShot = null;
		Resources.UnloadUnusedAssets();
	}
	
	
	
	
	public static string GetSnapShotName(float width, float height)
	{
		// e.g. width 1080 and height 1920 give "<img path>/1080x1920_" followed by the
		// yyyy-MM-dd_HH-mm-ss timestamp and ".png".
		return string.Format("{0}/{1}x{2}_{3}.png", CPathManger.GetIMGPath(), width, height, DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
	}
	
	
	
	
	/// <summary>
	/// The front device is flipped 180 degrees around Y to mirror it, and both landscape
	/// orientations add 180 to Z; e.g. front, LandscapeLeft and angle 90 give (0, 180, 270).
	/// Orientations not listed return zero.
	/// </summary>
	Vector3 GetWabcamTextureEuler()
	{
		if(_bIsFront)
		{
			if(Screen.orientation == ScreenOrientation.LandscapeLeft)
				return CUtil.GetVector3(0, 180, _wct.videoRotationAngle+180);
			else if(Screen.orientation == ScreenOrientation.Portrait)
				return CUtil.GetVector3(0, 180, _wct.videoRotationAngle);
			else if(Screen.orientation == ScreenOrientation.LandscapeRight)
				return CUtil.GetVector3(0, 180, _wct.videoRotationAngle+180);
			else if(Screen.orientation == ScreenOrientation.PortraitUpsideDown)
				return CUtil.GetVector3(0, 180, _wct.videoRotationAngle);
		}
		else
		{
			if(Screen.orientation == ScreenOrientation.LandscapeLeft)
				return CUtil.GetVector3(0, 0, _wct.videoRotationAngle+180);
			else if(Screen.orientation == ScreenOrientation.Portrait)
				return CUtil.GetVector3(0, 0, _wct.videoRotationAngle);
			else if(Screen.orientation == ScreenOrientation.LandscapeRight)
				return CUtil.GetVector3(0, 0, _wct.videoRotationAngle+180);
			else if(Screen.orientation == ScreenOrientation.PortraitUpsideDown)
				return CUtil.GetVector3(0, 0, _wct.videoRotationAngle);
		}
		
		return Vector3.zero;
	}
	
	
	
	public static Texture2D RotateTexture(Texture2D originalTexture, float degrees)
	{
		float	angle					= degrees * Mathf.Deg2Rad;
		float	cosCoeff				= Mathf.Cos(angle);
		float	sinCoeff				= Mathf.Sin(angle) * -1;
		float	sinCoeff2				= Mathf.Sin(angle);
		float	cosCoeff2				= Mathf.Cos(angle);
		int		rotatedTextureWidth		= 0;
		int		rotatedTextureHeight	= 0;
		float	originalTextureCenterX	= originalTexture.width / 2f;
		float	originalTextureCenterY	= originalTexture.height / 2f;
		
		Texture2D	rotatedTexture;
		
		Color[]		pixelsOriginal			= originalTexture.GetPixels(0);
		Color[]		pixelsRotated;
		
		// Right angles remap pixels exactly. At 90 degrees the factors are 0, -1, 1, 0, so the new
		// size is h by w, and pixel (j, i) lands at column h-1-i, row j, because the negative sum
		// shifts the column by width-1.
		if (Mathf.RoundToInt (degrees) % 90 == 0)
		{
			int	swap	= Mathf.RoundToInt(cosCoeff);
			int	swap1	= Mathf.RoundToInt(sinCoeff);
			int	swap2	= Mathf.RoundToInt(sinCoeff2);
			int	swap3	= Mathf.RoundToInt(cosCoeff2);
			
			rotatedTextureWidth		= Mathf.Abs(swap * originalTexture.width + swap1 * originalTexture.height);
			rotatedTextureHeight	= Mathf.Abs(swap2 * originalTexture.width + swap3 * originalTexture.height);

			rotatedTexture			= new Texture2D(rotatedTextureWidth, rotatedTextureHeight, TextureFormat.RGBA32, false);
			pixelsRotated			= rotatedTexture.GetPixels(0);
			
			for (int i = 0; i < originalTexture.height; i++)
			{
				for (int j = 0; j < originalTexture.width; j++)
				{
					int	rotatedJ	= swap * j + swap1 * i;
					int	rotatedI	= swap2 * j + swap3 * i;
					if (swap1 + swap < 0)
					rotatedJ += rotatedTexture.width - 1;
					if (swap2 + swap3 < 0)
						rotatedI += rotatedTexture.height - 1;
					pixelsRotated[rotatedI * rotatedTexture.width + rotatedJ] = pixelsOriginal[i * originalTexture.width + j];
				}
			}
		}
		else
		{
			// The bounding size comes from rotating the four corner offsets from the center and
			// doubling the largest absolute x and y.
			float	maxX	= 0.0f;
			float	maxY	= 0.0f;
			float	swapX	= originalTexture.width - originalTextureCenterX;
			float	swapY	= originalTexture.height - originalTextureCenterY;

			maxX		= Mathf.Max(maxX, Mathf.Abs(cosCoeff * swapX + sinCoeff * swapY));
			maxY		= Mathf.Max(maxY, Mathf.Abs(sinCoeff2 * swapX + cosCoeff2 * swapY));
			
			swapX		= originalTextureCenterX - originalTexture.width;
			swapY		= originalTexture.height - originalTextureCenterY;
			
			maxX		= Mathf.Max(maxX, Mathf.Abs(cosCoeff * swapX + sinCoeff * swapY));
			maxY		= Mathf.Max(maxY, Mathf.Abs(sinCoeff2 * swapX + cosCoeff2 * swapY));
			
			swapX		= originalTexture.width - originalTextureCenterX;
			swapY		= originalTextureCenterY - originalTexture.height;
			
			maxX		= Mathf.Max(maxX, Mathf.Abs(cosCoeff * swapX + sinCoeff * swapY));
			maxY		= Mathf.Max(maxY, Mathf.Abs(sinCoeff2 * swapX + cosCoeff2 * swapY));
			
			swapX		= originalTextureCenterX - originalTexture.width;
			swapY		= originalTextureCenterY - originalTexture.height;
			
			maxX		= Mathf.Max(maxX, Mathf.Abs(cosCoeff * swapX + sinCoeff * swapY));
			maxY		= Mathf.Max(maxY, Mathf.Abs(sinCoeff2 * swapX + cosCoeff2 * swapY));
			
			rotatedTextureWidth		= Mathf.RoundToInt(maxX * 2);
			rotatedTextureHeight	= Mathf.RoundToInt(maxY * 2);

			rotatedTexture			= new Texture2D(rotatedTextureWidth, rotatedTextureHeight, TextureFormat.RGBA32, false);
			
			pixelsRotated			= rotatedTexture.GetPixels(0);

			// Five floats per destination pixel: the weighted r, g, b and a sums and the total
			// weight.
			float[] accumulatedPixelData = new float[(rotatedTexture.height) * (rotatedTexture.width) * 5];
			
			// first pass: breaking the original image's pixels across multiple pixels in the
			// destination image with linear interpolation based on where the source and destination
			// images overlap.
	        for (int i = 0; i < originalTexture.height; i++)
	        {
	            for (int j = 0; j < originalTexture.width; j++)
	            {
	                Color color = pixelsOriginal[i * originalTexture.width + j];
				
	                swapX = j - originalTextureCenterX;
	                swapY = i - originalTextureCenterY;
				
	                float rotatedX = (cosCoeff * swapX + sinCoeff * swapY) + rotatedTexture.width / 2.0f;
	                float rotatedY = (sinCoeff2 * swapX + cosCoeff2 * swapY) + rotatedTexture.height / 2.0f;
	                int bottomRotatedY = (int)Mathf.FloorToInt(rotatedY);
	                int topRotatedY = (int)Mathf.CeilToInt(rotatedY);
	                int leftRotatedX = (int)Mathf.FloorToInt(rotatedX);
	                int rightRotatedX = (int)Mathf.CeilToInt(rotatedX);
					
	                // A source pixel is dropped entirely if any of its four neighbours falls
	                // outside the destination.
	                if (bottomRotatedY >= 0 && topRotatedY < rotatedTextureHeight && leftRotatedX >= 0 && rightRotatedX < rotatedTextureWidth)
	                {
	                    //add the calculated colors for this pixel into all overlapping pixels in the destination image.
						float weight;
					
	                    // Bilinear splat: each of the four neighbours gets a weight that falls off
	                    // with distance; when a coordinate is whole, left equals right and a pixel
	                    // is counted twice, but the division in the second pass keeps its color.
	                    weight = (1 - (rotatedX - leftRotatedX)) * (1 - (rotatedY - bottomRotatedY));
						
						int accumulatedPixelDataIndex = (bottomRotatedY * rotatedTexture.width + leftRotatedX) * 5;
	                    accumulatedPixelData[accumulatedPixelDataIndex] += color.r * weight;
	                    accumulatedPixelData[accumulatedPixelDataIndex + 1] += color.g * weight;
	                    accumulatedPixelData[accumulatedPixelDataIndex + 2] += color.b * weight;
	                    accumulatedPixelData[accumulatedPixelDataIndex + 3] += color.a * weight;
	                    accumulatedPixelData[accumulatedPixelDataIndex + 4] += weight;
					
	                    weight = (1 - (rotatedX - leftRotatedX)) * (1 - (topRotatedY - rotatedY));
						
						accumulatedPixelDataIndex = (topRotatedY * rotatedTexture.width + leftRotatedX) * 5;
	                    accumulatedPixelData[accumulatedPixelDataIndex] += color.r * weight;
	                    accumulatedPixelData[accumulatedPixelDataIndex + 1] += color.g * weight;
	                    accumulatedPixelData[accumulatedPixelDataIndex + 2] += color.b * weight;
	                    accumulatedPixelData[accumulatedPixelDataIndex + 3] += color.a * weight;
	                    accumulatedPixelData[accumulatedPixelDataIndex + 4] += weight;
					
	                    weight = (1 - (rightRotatedX - rotatedX)) * (1 - (rotatedY - bottomRotatedY));

						accumulatedPixelDataIndex = (bottomRotatedY * rotatedTexture.width + rightRotatedX) * 5;
	                    accumulatedPixelData[accumulatedPixelDataIndex] += color.r * weight;
	                    accumulatedPixelData[accumulatedPixelDataIndex + 1] += color.g * weight;
	                    accumulatedPixelData[accumulatedPixelDataIndex + 2] += color.b * weight;
	                    accumulatedPixelData[accumulatedPixelDataIndex + 3] += color.a * weight;
	                    accumulatedPixelData[accumulatedPixelDataIndex + 4] += weight;

	                    weight = (1 - (rightRotatedX - rotatedX)) * (1 - (topRotatedY - rotatedY));

						accumulatedPixelDataIndex = (topRotatedY * rotatedTexture.width + rightRotatedX) * 5;
	                    accumulatedPixelData[accumulatedPixelDataIndex] += color.r * weight;
	                    accumulatedPixelData[accumulatedPixelDataIndex + 1] += color.g * weight;
	                    accumulatedPixelData[accumulatedPixelDataIndex + 2] += color.b * weight;
	                    accumulatedPixelData[accumulatedPixelDataIndex + 3] += color.a * weight;
	                    accumulatedPixelData[accumulatedPixelDataIndex + 4] += weight;
	                }
	            }
	        }
			
			// second pass: averaging the colors stored for each pixel
	        for (int i = 0; i < pixelsRotated.Length; i++)
	        {
				int	accumulatedPixelDataIndex	= i * 5;
				
				float accumulatedPixelDataWeight	= accumulatedPixelData[accumulatedPixelDataIndex + 4];
				
				// Pixels that no source reached get a weight of 1 over zero sums, so they end up
				// as transparent black.
				if(accumulatedPixelDataWeight <= 0)
				{
					accumulatedPixelDataWeight = 1.0f;
				}
				
	            pixelsRotated[i].r	= accumulatedPixelData[accumulatedPixelDataIndex] / accumulatedPixelDataWeight;
	            pixelsRotated[i].g	= accumulatedPixelData[accumulatedPixelDataIndex + 1] / accumulatedPixelDataWeight;
	            pixelsRotated[i].b	= accumulatedPixelData[accumulatedPixelDataIndex + 2] / accumulatedPixelDataWeight;
	            pixelsRotated[i].a	= accumulatedPixelData[accumulatedPixelDataIndex + 3] / accumulatedPixelDataWeight;
	        }
		}
		
		// Apply uploads the changed pixels to the GPU copy of the texture.
		rotatedTexture.SetPixels(pixelsRotated, 0);
		rotatedTexture.Apply();

		return rotatedTexture;
	}
}
