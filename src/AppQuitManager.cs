/*
 * Turns an Escape key release, which Unity also raises for the Android back button, into a back
 * action for the loaded scene. Update checks the scene name and, through that scene's manager
 * singletons, either drops the press, closes a storybook, cancels a snapshot popup, or opens an
 * exit popup in app-exit or game-exit mode. Scenes not listed ignore the key. The endpop flag
 * gates the whole handler.
 */
using UnityEngine;

public class AppQuitManager : Singleton<AppQuitManager>
{
	/// <summary>
	/// While true, Update ignores Escape; setPopupAble sets it back to false.
	/// </summary>
	public bool endpop = false;


	// Use this for initialization
	void Start () {
		
		// Keeps this GameObject across scene loads, so one instance handles Escape in every scene.
		DontDestroyOnLoad (this);
	}
	
	// Update is called once per frame
	void Update () {

		if (true == endpop)
			return;

		if (Input.GetKeyUp (KeyCode.Escape)) {
			//현재 SceneName을 구한다.
			if (Application.loadedLevelName.Equals (SceneManager.strSceneNameMainScene)) //런처 씬에서 나갈 경우
			{
				// When Check_PopupEnd returns true the press is dropped, else an app-exit popup
				// opens; the prolog and title branches repeat this rule.
				if( true == SingletonNotCreate<CMainSceneManager>.Instance.Check_PopupEnd() )
				{
					return;
				}
				else
				{
					SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupExit(Map_Define.emExitMode.emExitMode_AppExit);
				}
			}
			else if( Application.loadedLevelName.Equals("PrologScene") )
			{
				if( true == SingletonNotCreate<CMainSceneManager>.Instance.Check_PopupEnd() )
				{
					return;
				}
				else
				{
					SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupExit(Map_Define.emExitMode.emExitMode_AppExit);
				}
			}
			else if (Application.loadedLevelName.Equals (SceneManager.strSceneNameTitleScene)) {
				if( true == SingletonNotCreate<CMainSceneManager>.Instance.Check_PopupEnd() )
				{
					return;
				}
				else
				{
					SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupExit(Map_Define.emExitMode.emExitMode_AppExit);
				}
			} else if (Application.loadedLevelName.Equals ("MapScene")) {
				// A live CTitleManager makes MapScene act like the title scene. Otherwise a
				// CSceneChageManager type of MapScene gets map handling, and any other type gets
				// game-exit handling.
				Debug.Log("Update MapScene1");
				//타이틀 화면 -> 맵 화면
				if(SingletonNotCreate<CTitleManager>.Instance != null)
				{
					if( true == SingletonNotCreate<CMainSceneManager>.Instance.Check_PopupEnd() )
					{
						return;
					}
					else
					{
						SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupExit(Map_Define.emExitMode.emExitMode_AppExit);
					}
				}
				else//맵 화면에서만
				{
					if( CSceneChageManager.emSceneType.MapScene == SingletonNotCreate<CSceneChageManager>.Instance.emType )
					{
						// A set m_bPushStart or a true Check_PopupEnd stops the press first; after
						// that, an open storybook is closed instead of exiting.
						Debug.Log("Update MapScene2");
						//팝업 창이 열린 상태에서는 종료하지 않는다.
						if( SingletonNotCreate<CMainSceneManager>.Instance.m_bPushStart == true )
						{
							return;
						}
						Debug.Log("Update MapScene3");
						if( true ==	SingletonNotCreate<CMainSceneManager>.Instance.Check_PopupEnd() )
						{
							Debug.Log("Update MapScene4");
							return;
						}
						Debug.Log("Update MapScene5");
						//팝업 스토리 북이 띄워져있다면 스토리북을 끄고, 종료하지 않는다.
						if( SingletonNotCreate<CMainSceneManager>.Instance.ObjPopupStoryBook != null || SingletonNotCreate<CMainSceneManager>.Instance.is_UsingStoryBook) //스토리 북이 작은화면이나 큰화면 상태일 경우. (종료에 사용한다)
						{
							Debug.Log("Update MapScene6");
							// With no popup object but is_UsingStoryBook set, closing is requested
							// through stop_StoryBook; otherwise Move_LargeBoard(true) is called on
							// the popup.
							if( SingletonNotCreate<CMainSceneManager>.Instance.ObjPopupStoryBook == null )
							{
								SingletonNotCreate<CMainSceneManager>.Instance.stop_StoryBook = true;
							}
							else
							{
								SingletonNotCreate<CMainSceneManager>.Instance.ObjPopupStoryBook.GetComponent<CPopupStoryBookManager>().Move_LargeBoard(true);
							}
							//스토리 북이 열려져있다면 스토리 북을 닫는다.
							return;
						}
						else
						{
							SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupExit(Map_Define.emExitMode.emExitMode_AppExit);
						}
					}
					else
					{
						Debug.Log("Update MapScene9");
						//팝업 창이 열린 상태에서는 종료하지 않는다.
						if( true ==	SingletonNotCreate<CMainSceneManager>.Instance.Check_PopupEnd() )
						{
							Debug.Log("Update MapScene10");
							return;
						}
						else
						{
							Debug.Log("Update MapScene11");
							// A press after isClickOk is ignored; otherwise an open menu is
							// animated shut and a game-exit popup opens. Without a CUIButtonExit
							// the app-exit popup below is used.
							if( null != SingletonNotCreate<CUIButtonExit>.Instance )
							{
								Debug.Log("Update MapScene12");
								if(SingletonNotCreate<CUIButtonExit>.Instance.isClickOk())
								{
									Debug.Log("Update MapScene13");
									return;
								}
								Debug.Log("Update MapScene14");
								if(SingletonNotCreate<CUIButtonExit>.Instance.isOpen == true)
								{
									Debug.Log("Update MapScene15");
									StartCoroutine(SingletonNotCreate<CUIButtonExit>.Instance.StartMenuAni (false));
								}
								Debug.Log("Update MapScene16");
								SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupExit(Map_Define.emExitMode.emExitMode_GameExit);
								return;
							}
							SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupExit(Map_Define.emExitMode.emExitMode_AppExit);
						}
					}
				}
			} 
			else if (Application.loadedLevelName.Equals (SceneManager.strSceneNameSnapShotScene)) {
				// Each press steps back one level: it cancels an open popup, else cancels an open
				// exit confirmation, else requests exit. Nothing happens while IsTutorialOn is
				// true.
				if(null == SingletonNotCreate<CSnapShotSceneManager>.Instance)
				{
					return;
				}
				if(SingletonNotCreate<CSnapShotSceneManager>.Instance.IsShowPopup())
				{
					if(!SingletonNotCreate<CSnapShotSceneManager>.Instance.IsTutorialOn)
						SingletonNotCreate<CSnapShotSceneManager>.Instance.PopupCanceled();
				}
				else
				{
					if(SingletonNotCreate<CSnapShotSceneManager>.Instance.ExitConfirmPopupIsOn)
					{
						if(!SingletonNotCreate<CSnapShotSceneManager>.Instance.IsTutorialOn)
							SingletonNotCreate<CSnapShotSceneManager>.Instance.CancelExit();
					}
					else
					{
						if(!SingletonNotCreate<CSnapShotSceneManager>.Instance.IsTutorialOn)
							SingletonNotCreate<CSnapShotSceneManager>.Instance.OnExitRequest();
					}
				}
			}
		}
	}

	public void setPopupAble()
	{
		endpop = false;
	}

}
