/*
 * Handles the answer to a stage-change message popup through a shared static select_Stage. Only a
 * result of 1 with a reachable network does anything. Values 1, 2 and 3 each clear the matching
 * map state, set m_goTitleScene and load TitleScene; other values are ignored.
 */
using UnityEngine;

public class CPopupChangeStageManager : MonoBehaviour
{
	public static int select_Stage;

	static CPopupChangeStageManager()
	{
		CPopupChangeStageManager.select_Stage = 0;
	}

	public CPopupChangeStageManager()
	{
	}

	public static void CallBack_UpdateChangeStage(Map_Define.emMessagePopupType mPopupType, int result)
	{
		if (result == 1)
		{
			if (SingletonNotCreate<CMainSceneManager>.Instance.CheckReachAbliltyNetwork())
			{
				// Every branch leaves select_Stage at 5 once LoadLevel returns. A repeated
				// callback then does nothing until select_Stage is set to 1, 2 or 3 again.
				if (CPopupChangeStageManager.select_Stage == 1)
				{
					SingletonNotCreate<CMainSceneManager>.Instance.m_goTitleScene = true;
					Application.LoadLevel("TitleScene");
					CPopupChangeStageManager.select_Stage = 5;
				}
				else if (CPopupChangeStageManager.select_Stage == 2)
				{
					Singleton<MyInfo>.Instance.iResult_Index = 0;
					SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = false;
					SingletonNotCreate<CMainSceneManager>.Instance.m_nPrevStageCurrent = CFileManger.mcd_userInfo.iStage_current;
					if (SingletonNotCreate<CGameUITopManager>.Instance != null)
					{
						SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);
					}
					if (SingletonNotCreate<CMainSceneManager>.Instance.m_bBlockMapStageTouch)
					{
						SingletonNotCreate<CMainSceneManager>.Instance.m_bBlockMapStageTouch = false;
					}
					SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupResult();
					SingletonNotCreate<CMainSceneManager>.Instance.m_goTitleScene = true;
					Application.LoadLevel("TitleScene");
					CPopupChangeStageManager.select_Stage = 5;
				}
				else if (CPopupChangeStageManager.select_Stage == 3)
				{
					if (SingletonNotCreate<CMainSceneManager>.Instance.m_bBlockMapStageTouch)
					{
						SingletonNotCreate<CMainSceneManager>.Instance.m_bBlockMapStageTouch = false;
					}
					SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupStageReady();
					SingletonNotCreate<CMainSceneManager>.Instance.m_goTitleScene = true;
					Application.LoadLevel("TitleScene");
					CPopupChangeStageManager.select_Stage = 5;
				}
			}
		}
		else
		{
		}
	}
}
