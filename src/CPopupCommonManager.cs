/*
 * Keeps one of two popup layouts active to match the screen orientation: m_PopupSero in landscape
 * and m_PopupGaro in portrait. Init_Popup sets the title and applies the choice once.
 */
using UnityEngine;

public class CPopupCommonManager : MonoBehaviour
{
	public UILabel m_TextPopupTitle;

	public GameObject m_PopupGaro;

	public GameObject m_PopupSero;

	private ScreenOrientation PreOrientation;

	public CPopupCommonManager()
	{
	}

	private void Start()
	{
		this.PreOrientation = Screen.orientation;
	}

	private void Update()
	{
		// Screen.orientation is polled each frame, and the layouts are switched only on a change.
		if (this.PreOrientation != Screen.orientation)
		{
			this.PreOrientation = Screen.orientation;
			if (CUtil.GetOrientationType() == emOrientation.LandscapView)
			{
				this.m_PopupGaro.SetActive(false);
				this.m_PopupSero.SetActive(true);
			}
			else if (CUtil.GetOrientationType() == emOrientation.PortraitView)
			{
				this.m_PopupSero.SetActive(false);
				this.m_PopupGaro.SetActive(true);
			}
		}
	}

	private void Click_Button(GameObject mObj)
	{
	}

	public void Init_Popup(string nName, GameObject mParentObj)
	{
		this.m_TextPopupTitle.text = nName;
		if (CUtil.GetOrientationType() == emOrientation.LandscapView)
		{
			this.m_PopupGaro.SetActive(false);
			this.m_PopupSero.SetActive(true);
		}
		else if (CUtil.GetOrientationType() == emOrientation.PortraitView)
		{
			this.m_PopupSero.SetActive(false);
			this.m_PopupGaro.SetActive(true);
		}
	}
}
