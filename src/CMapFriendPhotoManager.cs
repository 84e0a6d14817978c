/*
 * Shows one friend's profile photo on the map and turns a press-and-release on it into a click,
 * reported to the parent CStageFriendPhotoManager with the friend's rank. Init_Photo must run
 * first: it stores the friend info and parent, fetches the BoxCollider and sets depths by rank.
 * Show_Photo reuses a texture held on the friend info, or else starts FriendPicture, which reads a
 * cached file or downloads and saves the image and then keeps the texture on the info. OnPress and
 * Update share m_InTouch and mStartVec so that dragging the map cancels a click.
 */
using UnityEngine;
using System.Collections;
using System.IO;	

public class CMapFriendPhotoManager : MonoBehaviour 
{
	public UISprite m_Frame;
	public UISprite m_BackBoard;
	public UITexture m_Photo;
	
	private int m_nRank;
	
	private BoxCollider m_BoxCollider;

	private bool m_bCloseButton;

	private UICamera m_MapCamera;
	
	private GameObject m_ObjParent;
	
	private CFileManger.mcd_FacebookUserInfo mMyInfo;
	private UICamera _MapUICamera;
	private RaycastHit[] hitUI;
	
	void Awake()
	{
		_MapUICamera = SingletonNotCreate<CMapManager>.Instance.m_MapUICamera;
		
		// A GameObject named MapCamera must exist when Awake runs; otherwise GameObject.Find
		// returns null and GetComponent throws.
		m_MapCamera = GameObject.Find("MapCamera").GetComponent<UICamera>();
	}
	
	void OnDestroy()
	{
		m_Frame		 = null;
		m_BackBoard  = null;
		m_Photo		 = null;
		m_BoxCollider= null;
		m_MapCamera  = null;
		m_ObjParent  = null;
		mMyInfo      = null;
	}
	
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	public void Set_BoxCollider(bool isShow)
	{
		m_BoxCollider.enabled = isShow;
	}
	
	private void Init_MapCamera( )
	{
		SingletonNotCreate<CMapUIManager>.Instance.Init_MapCamera();
		
		// Resets the map UI camera through CMapUIManager and sets a fixed event mask on the map
		// camera; it is invoked 0.2 seconds after a release outside the photo.
		m_MapCamera.eventReceiverMask = 262144+512;
	}
	
	private bool m_InTouch;
	
	private Vector3 mStartVec;
	private Vector3 mEndVec;

	private bool CheckTouchAble()
	{
		bool isExist = true;

		int layer = 1 << LayerMask.NameToLayer( Singleton<MyGameInfo>.Instance.layerStrUGUILayer );

		Vector3 vecTouchPos = Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition;
		// Casts from the touch point and rejects the press if any object on the UI layer is hit
		// there.
		hitUI = Physics.RaycastAll( _MapUICamera.GetComponent<Camera>().ScreenPointToRay( vecTouchPos ), 10000.0f, layer );
		if( hitUI.Length > 0 )
		{
			// UI 발견
			isExist = false;
		}
		else
		{
			isExist = true;
		}
		
		return isExist;
	}
	
	/// <summary>
	/// NGUI calls this with true on press and false on release. It reads the first entry of
	/// Input.touches, so it expects an active touch, and maps that touch through the camera drawing
	/// this layer before testing the collider bounds.
	/// </summary>
	private void OnPress(bool selected)
	{
		if( m_bCloseButton == true )
		{
			return;
		}

		if( CheckTouchAble() == false )
		{
			return;
		}

		Bounds bnd = m_BoxCollider.bounds;
		
		Touch[] Touches = Input.touches;
		                                  
	    Vector2 pos = Touches[0].position;
		
		Vector3 mGap = new Vector3(pos.x, pos.y, 0);
		
		Camera Cam = NGUITools.FindCameraForLayer(gameObject.layer);
		
		mGap = Cam.ScreenToWorldPoint(mGap);
		
		if(selected)
		{
			// The map camera position at press time is the reference Update uses to detect a drag.
			mStartVec = SingletonNotCreate<CMapManager>.Instance.m_MapCamera.transform.localPosition;
			
			if(bnd.Contains(mGap)==true)
			{
				m_InTouch = true;
			}	
		}
		else
		{
			if(bnd.Contains(mGap)==true)
			{
				if(m_InTouch == true)
				{
					// A click counts only when both press and release fall inside the bounds and
					// no drag cancelled it in between; the event mask is reset 0.2 seconds later.
					m_ObjParent.GetComponent<CStageFriendPhotoManager>().OnClick(m_nRank);
					
					Invoke("Init_Mapmask", 0.2f);
				}
				
				m_InTouch = false;
			}
			else
			{
				m_InTouch = false;
				Invoke("Init_MapCamera", 0.2f);
			}
		}
	}
	
	void Update()
	{
		
		if(m_InTouch == true)
		{
			Touch[] Touches = Input.touches;                                                  
		    int numTouches = Touches.Length;
			
			if (numTouches > 0)
			{
				Vector2 pos = Touches[0].position;
				 
				Vector3 mGap = new Vector3(pos.x, pos.y, 0);
				
				Camera Cam = NGUITools.FindCameraForLayer(gameObject.layer);
				
				mGap = Cam.ScreenToWorldPoint(mGap);
				
				mEndVec = SingletonNotCreate<CMapManager>.Instance.m_MapCamera.transform.localPosition;
			
				Vector3 mGap2 = mEndVec - mStartVec;
			
				float mGapVec = mGap2.magnitude;
			
				// If the map camera has moved more than 10 units since the press, the press is
				// treated as a drag and the release will not click.
				if(mGapVec > 10.0f)
				{
					m_InTouch = false;
				}
			}
		}
	}
	
	private void Init_Mapmask()
	{
		m_MapCamera.eventReceiverMask = 262144+512;
	}
	
	public bool Get_Photo()
	{
		if(mMyInfo.TextureFriend != null)
		{
			return true;
		}
		
		return false;
	}
	
	public void Show_Photo()
	{
		if(mMyInfo.TextureFriend != null)
		{
			m_Photo.material = new Material(Shader.Find("Unlit/Transparent Colored"));
			m_Photo.material.mainTexture = mMyInfo.TextureFriend;
		}
		else
		{
			StartCoroutine(FriendPicture());
		}
	}
	
	public void Init_Photo(int nRank, CFileManger.mcd_FacebookUserInfo mInfo, GameObject mparent, int nPanelIdnex)
	{
		m_ObjParent = mparent;
		
		m_nRank = nRank;
		
		mMyInfo = mInfo;
		
		m_BoxCollider = GetComponent<BoxCollider>();
		
		// Each panel index shifts all depths by 5, and within a panel rank 0 draws highest, with
		// each rank below sitting 10 lower. Example: rank 2 on panel 1 gives backboard 86, photo
		// 88 and frame 90. Only rank 0 keeps its collider enabled here, and ranks outside 0 to 5
		// keep their prefab depths.
		int Idx = nPanelIdnex * 5;
		
		if(nRank == 0)
		{
			m_Frame.depth = 105+Idx;
			m_BackBoard.depth = 101+Idx;
			m_Photo.depth = 103+Idx;
		}
		else if(nRank == 1)
		{
			m_Frame.depth = 95+Idx;
			m_BackBoard.depth = 91+Idx;
			m_Photo.depth = 93+Idx;
			m_BoxCollider.enabled = false;
		}
		else if(nRank == 2)
		{
			m_Frame.depth = 85+Idx;
			m_BackBoard.depth = 81+Idx;
			m_Photo.depth = 83+Idx;
			m_BoxCollider.enabled = false;
		}
		else if(nRank == 3)
		{
			m_Frame.depth = 75+Idx;
			m_BackBoard.depth = 71+Idx;
			m_Photo.depth = 73+Idx;
			m_BoxCollider.enabled = false;
		}
		else if(nRank == 4)
		{
			m_Frame.depth = 65+Idx;
			m_BackBoard.depth = 61+Idx;
			m_Photo.depth = 63+Idx;
			m_BoxCollider.enabled = false;
		}
		else if(nRank == 5)
		{
			m_Frame.depth = 55+Idx;
			m_BackBoard.depth = 51+Idx;
			m_Photo.depth = 53+Idx;
			m_BoxCollider.enabled = false;
		}
	}
	
	IEnumerator FriendPicture()
	{
		// An empty URL or "-1" means there is no photo, so the photo widget is hidden.
		if(string.IsNullOrEmpty(mMyInfo.strProfile_URL) || mMyInfo.strProfile_URL.Equals("-1"))
		{
			m_Photo.gameObject.SetActive(false);
			yield break;
		}
		
		string strDir = CPathManger.getBasePath() + "/";
		
		string TempsavePath = mMyInfo.strProfile_URL;

		// The cache file name joins the channel ID with the MD5 hash of the URL, so a changed URL
		// for the same friend produces a new file.
		string savePath = CPathManger.getBasePath() + "/" + mMyInfo.strChannel_ID + "_" + CEnc.CalculateMD5Hash(TempsavePath)+".jpg";
		
		if (!File.Exists(savePath))
		{
			string urlPath = mMyInfo.strProfile_URL;
		
			if(urlPath.Equals("-1"))
			{
				yield break;
			}
			
			WWW www = new WWW(urlPath);
			
			float fCurrectTime = 0.0f;
		
			// Gives up and hides the photo once 8 seconds of frame time pass without the download
			// finishing.
			while (!www.isDone)
			{
				fCurrectTime += Time.deltaTime;
				
				if(fCurrectTime > 8.0f)
				{
					m_Photo.gameObject.SetActive(false);
					yield break;
				}
				
				yield return 0;
			}
			
			if(www.isDone == true)
			{
				if(www.error == null)
				{
					// LoadImageIntoTexture replaces the 128×128 size with the image's own size.
					// Images flagged by MyUtil.isErrorImage are not saved and hide the photo.
					Texture2D img = new Texture2D(128, 128, TextureFormat.RGB24, false);
					
					www.LoadImageIntoTexture(img);
					
					if(!MyUtil.isErrorImage(img))
					{
						try
						{
							FileStream fs = new FileStream(savePath, FileMode.Create);
							
							fs.Seek(0,SeekOrigin.Begin);
							
							fs.Write(www.bytes, 0, www.bytes.Length);
							
							fs.Close();
							
							DirectoryInfo di = new DirectoryInfo(strDir);
							
							// After saving, every other file in the base directory whose name
							// starts with this channel ID is deleted, leaving one cached photo per
							// friend.
							foreach(FileInfo fi in di.GetFiles())
							{
								if(fi.Name.StartsWith(mMyInfo.strChannel_ID) == true && (strDir+fi.Name) != savePath)
								{
									File.Delete(strDir+fi.Name);
								}
								
							}
							
							mMyInfo.TextureFriend = img;
						
							m_Photo.material = new Material(Shader.Find("Unlit/Transparent Colored"));
							m_Photo.material.mainTexture = mMyInfo.TextureFriend;
						}
						catch(System.Exception e)
						{
							Debug.LogError("Exception : " + e);
							m_Photo.gameObject.SetActive(false);
						}
					}
					else
					{
						m_Photo.gameObject.SetActive(false);
					}
					
					img = null;
				}
				else
				{
					m_Photo.gameObject.SetActive(false);
				}
			}
			else
			{
			    m_Photo.gameObject.SetActive(false);
			}
		}
		else
		{
			WWW www = new WWW("file://" + savePath);

			yield return www;
			
			if(www.isDone == true)
			{
				// A cached file shorter than 10 bytes is treated as unusable and hides the photo.
				if(www.error == null && www.bytes.Length >= 10)
				{
					Texture2D tex = new Texture2D(128, 128, TextureFormat.RGB24, false);
					
					tex.LoadImage(www.bytes);
					
					mMyInfo.TextureFriend = tex;
				
					m_Photo.material = new Material(Shader.Find("Unlit/Transparent Colored"));
					m_Photo.material.mainTexture = mMyInfo.TextureFriend;
					
					tex = null;
				}
				else
				{
					m_Photo.gameObject.SetActive(false);
				}
			}
			else
			{
			    m_Photo.gameObject.SetActive(false);
			}
		}
	}
}
