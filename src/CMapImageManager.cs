/*
 * Shows one episode's map background texture and switches itself off when the camera is far away,
 * handing its texture slot back to CMapManager.
 */
using UnityEngine;

public class CMapImageManager : MonoBehaviour
{
	public CMapWaterEffect cWaterEffect;
	
	private int _nIndex;
	
	public int m_nIndex
	{
		get { return _nIndex; }
	}
	
	private Transform myTrans;
	
	void Awake()
	{
		myTrans = transform;
	}
	
	void Update()
	{
		Vector3 vecCameraPosition = SingletonNotCreate<CMapManager>.Instance.m_vecCameraPosition;
		
		// More than 1900 units above or 1200 units below the camera, the tile unloads, and the
		// flag tells CMapManager which side it left on. Because SetOff deactivates the object,
		// Update stops until Init_MapImage runs again.
		if(myTrans.localPosition.y > vecCameraPosition.y + 1900f)
		{
			SetOff(false);
		}
		else if(myTrans.localPosition.y < vecCameraPosition.y - 1200f)
		{
			SetOff(true);
		}
	}
	
	public void Init()
	{
		GetComponent<UITexture>().mainTexture = null;

		gameObject.SetActive(false);
	}
	
	public void Init_MapImage(int nIndex)
	{
		// An active tile is already showing a map, so a second call is ignored.
		if(gameObject.activeSelf)
		{
			return;
		}
		
		gameObject.SetActive(true);
		
		_nIndex = nIndex;
		
		UITexture texUITexture = GetComponent<UITexture>();
		
		// Textures are cached per index in CMapManager; index 0 is episode 1, and that tile is
		// renamed "Map_1".
		if(SingletonNotCreate<CMapManager>.Instance.m_texMapTexture[nIndex] == null)
		{
			int themeIndex = Singleton<MyInfo>.Instance.GetThemeIndex(nIndex + 1);
			int episodeNum = nIndex + 1;
			
			if(Singleton<MyInfo>.Instance.GetThemeBundleTextureMap(episodeNum, themeIndex) == null)
			{
				gameObject.SetActive(false);
			}
			else
			{
				SingletonNotCreate<CMapManager>.Instance.m_texMapTexture[nIndex] = Singleton<MyInfo>.Instance.GetThemeBundleTextureMap(episodeNum, themeIndex);
			}
		}
		
		texUITexture.mainTexture = SingletonNotCreate<CMapManager>.Instance.m_texMapTexture[nIndex];
		texUITexture.SetDimensions(1024, 720);
		texUITexture.depth = 1;
		transform.name = "Map_" + (nIndex + 1);
	}
	
	public void SetOff(bool bBottom)
	{	
		UITexture texUITexture = GetComponent<UITexture>();
		
		texUITexture.mainTexture = null;
		
		SingletonNotCreate<CMapManager>.Instance.UnloadMapTexture(_nIndex, bBottom);
		
		gameObject.SetActive(false);
	}
}
