/*
 * Popup for a failed stage. Awake runs the shared setup, and the buttons reopen the ready popup
 * for the same stage or go to the map; teardown clears the global friend list and this popup's
 * fields.
 */
using UnityEngine;

public class CPopupStageFail : CPopupStageBase
{
	public CPopupStageFail()
	{

	}
	
	void Awake()
	{
		CommonInit();
	}

    // Use this for initialization
    void Start()
    {
    }
	
	// Update is called once per frame
	void Update()
	{
		
	}

	void Popup_Destroy()
	{
		base.Popup_Destroy();
		
		CFileManger.listStageInfoFriendGlobal.Clear();
		CUtil.DestroyFields<CPopupStageFail>(this);
	}

    public void OnReStartClick()
    {
		SingletonNotCreate<CMainSceneManager>.Instance.Show_PopupStageReady(CPopupStageBase.m_nStageIndex, true, false);
    }

    public void OnCloseClick()
    {
		Go_MoveMapScene();
    }
}
