/*
 * Repositions the skip button's offset object when the screen orientation changes, only while the
 * MapScene level is loaded; Update checks every frame.
 */
using UnityEngine;

public class CSkipButtonManager : MonoBehaviour {
	ScreenOrientation PreOrientation;

	public GameObject m_Offset;

	void Awake()
	{
		// Recording the starting orientation means nothing moves until the first change.
		PreOrientation = Screen.orientation;
	}


	void Update()
	{
		SetSkipButtonPos();
	}

	void OnEnable()
	{
		SetSkipButtonPos();
	}

	void SetSkipButtonPos()
	{
		if(PreOrientation != Screen.orientation)
		{
			// The stored orientation updates even in other levels, so a change made there is not
			// applied later.
			PreOrientation = Screen.orientation;
	
			if(CUtil.GetOrientationType() == emOrientation.LandscapView)
			{
				// Landscape uses one position for both scene types; portrait places it lower when
				// the scene type is not MapScene.
				if(Application.loadedLevelName.Equals("MapScene"))
				{
					if(SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
					{	
						m_Offset.transform.localPosition = new Vector3(-100, -60, 0);
					}
					else
					{
						m_Offset.transform.localPosition = new Vector3(-100, -60, 0);
					}
				}
			}
			else if(CUtil.GetOrientationType() == emOrientation.PortraitView)
			{
				if(Application.loadedLevelName.Equals("MapScene"))
				{
					if(SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
					{	
						m_Offset.transform.localPosition = new Vector3(-100, -160, 0);
					}
					else
					{
						m_Offset.transform.localPosition = new Vector3(-100, -240, 0);
					}
				}
			}
		}
	}
}
