/*
 * Builds and removes the main scene's popups, each kept in one instance field that the creators
 * check so a second request is dropped while one is open. Creation loads the prefab from Resources
 * when the cached prefab field is empty, instantiates it under a root offset, resets its scale and
 * calls the popup's init method. The coroutine's only yield follows that work, so the popup exists
 * once StartCoroutine returns. The destroy methods clear both instance and prefab fields, so the
 * next creation reloads. Destroy_PopupMessage turns an alert's type and button label into login,
 * sync, online-state or scene changes.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public partial class CMainSceneManager : SingletonNotCreate<CMainSceneManager>
{
	//팝업 웰컴팩케
	private IEnumerator Cor_Create_PopupWelcomeBack(Map_Define.emAlertPopupType mType)
	{
		// While a welcome-back popup is open, a second request does nothing.
		if(m_ObjPopupWelcomeBack == null)
		{
			if(Prefab_PopupWelcomeBack == null)
			{
				// The prefab is cached here, but Destroy_PopupWelcomeBack clears it, so each fresh
				// open loads it again.
				Prefab_PopupWelcomeBack = Resources.Load("NewResources/Prefabs/Popup/Popup_WelcomeBack") as GameObject;
			}
			
			//효과음 
			CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
			
			// Hides the loading indicator so it does not sit over the new popup.
			Show_Indicator(false);
			
			m_ObjPopupWelcomeBack = Instantiate(Prefab_PopupWelcomeBack, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			// Passing false keeps the prefab's local layout relative to the message root instead
			// of preserving its world position.
			m_ObjPopupWelcomeBack.transform.SetParent( m_RootMessageOffset.transform, false);
			m_ObjPopupWelcomeBack.transform.localScale = new Vector3(1, 1, 1);
			
			
			// The init call receives the alert type that the caller chose.
			m_ObjPopupWelcomeBack.GetComponent<CWelcomeManager>().Init_Popup(mType);


		}

		// All work above runs before this first yield, so it completes synchronously inside
		// StartCoroutine.
		yield return 0;
	}

	//팝업 웰컴팩 제거 
	public void	Destroy_PopupWelcomeBack(string strButton)
	{
		// strButton is read only when a popup exists, but it must then be non-null, because Equals
		// is called on it.
		if(m_ObjPopupWelcomeBack != null)
		{
			Destroy(m_ObjPopupWelcomeBack);
			m_ObjPopupWelcomeBack = null;
			// Clearing the prefab too means the next creation goes back to Resources.Load.
			Prefab_PopupWelcomeBack = null;
			
			//button으로 작동해라.
			if(strButton.Equals("Close"))
			{
				// Only the "Close" label opens the exit popup; internal callers pass an empty
				// string to remove the popup silently.
				Create_PopupExit(Map_Define.emExitMode.emExitMode_AppExit);
			}
		}
	}

	//팝업 메시지
	public void Create_PopupAlertMessage(Map_Define.emAlertPopupType mPopupType, KaKaoAlertMessage.FuncCallBack1 callBack)
	{
		// Both overloads share m_ObjPopupAlertMessage, so if any alert is already open this
		// request is dropped and callBack is never handed on by this code.
		StartCoroutine(Cor_Create_PopupAlertMessage(mPopupType, callBack));
	}


	//팝업 메시지
	private IEnumerator Cor_Create_PopupAlertMessage(Map_Define.emAlertPopupType mPopupType, KaKaoAlertMessage.FuncCallBack1 callBack)
	{
		// Same guard as the overload without a callback: one alert at a time.
		if(m_ObjPopupAlertMessage == null)
		{
			if(Prefab_PopupAlertMessage == null)
			{	
				Prefab_PopupAlertMessage = Resources.Load<GameObject>("NewResources/Prefabs/Popup/Popup_KaKaoAlertMessage");
			}

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
			
			Show_Indicator(false);
			
			m_ObjPopupAlertMessage = Instantiate(Prefab_PopupAlertMessage,new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			m_ObjPopupAlertMessage.transform.SetParent (m_RootMessageOffset.transform, false);
			m_ObjPopupAlertMessage.transform.localScale = new Vector3(1, 1, 1);


			// The callback goes to the alert component, which is expected to call it when a button
			// is pressed.
			m_ObjPopupAlertMessage.GetComponent<KaKaoAlertMessage>().Init_Popup(mPopupType, callBack);

		}
		
		yield return 0;

	}


	/// <summary>
	/// Overload for alerts that need no callback; it uses the same prefab and the same instance
	/// field.
	/// </summary>
	public void Create_PopupAlertMessage(Map_Define.emAlertPopupType mPopupType)
	{
		
		StartCoroutine(Cor_Create_PopupAlertMessage(mPopupType));

	
		
	}
	
	//팝업 메시지
	private IEnumerator Cor_Create_PopupAlertMessage(Map_Define.emAlertPopupType mPopupType)
	{
		if(m_ObjPopupAlertMessage == null)
		{
			if(Prefab_PopupAlertMessage == null)
			{	
				Prefab_PopupAlertMessage = Resources.Load<GameObject>("NewResources/Prefabs/Popup/Popup_KaKaoAlertMessage");
			}
			CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
			
			Show_Indicator(false);
			
			m_ObjPopupAlertMessage = Instantiate(Prefab_PopupAlertMessage,new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			m_ObjPopupAlertMessage.transform.SetParent (m_RootMessageOffset.transform, false);
			m_ObjPopupAlertMessage.transform.localScale = new Vector3(1, 1, 1);
		

			// Without a callback, the alert's buttons end up in Destroy_PopupMessage, which acts
			// on the type given here.
			m_ObjPopupAlertMessage.GetComponent<KaKaoAlertMessage>().Init_Popup(mPopupType);

		}
		
		yield return 0;
		
	}

	//팝업 메시지 제거
	public void	Destroy_AlertMessagePopup()
	{
		// Removes the alert without running any button action, unlike Destroy_PopupMessage.
		if(m_ObjPopupAlertMessage != null)
		{
			Destroy(m_ObjPopupAlertMessage);
			m_ObjPopupAlertMessage = null;
			Prefab_PopupAlertMessage = null;
		}
	}

	//new 팝업 메시지 제거
	public void	Destroy_PopupMessage(Map_Define.emAlertPopupType mPopupType, string strButton, bool isCallback)
	{
		// The alert is always destroyed first; every action below runs afterwards, and nothing
		// happens when no alert is open.
		if(m_ObjPopupAlertMessage != null)
		{
			Destroy(m_ObjPopupAlertMessage);
			m_ObjPopupAlertMessage = null;
			Prefab_PopupAlertMessage = null;
			
			
			// "Close" quits the application except for the six delete-choice types listed below,
			// which only close the alert.
			if(strButton.Equals("Close"))
			{
				//닫기 버튼에서 특정 팝업이 필요하다.
				if( mPopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteDevice || mPopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteServer || 
				    mPopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeletePrevDevice || mPopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeletePrevServer ||
				    mPopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteMultiDeviceDevice || mPopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteMultiDeviceServer )
				{
					// For these types, closing simply dismisses the choice, leaving the
					// welcome-back popup and login state as they are.
					return;
				}
				
				
				//종료 기능으로 구현
				Application.Quit();
				
			}
			else
			{
				// The remaining branches match on popup type, then on button label; any label not
				// listed for a type only closes the alert.
				if(mPopupType == Map_Define.emAlertPopupType.emAlertPopupType_DataSyncSucess)
				{
					//버튼
					if(strButton.Equals("Up"))
					{
						// "Up" and "Down" both start the server switch on CDataManager and differ
						// only in the flag passed; "Down" also sets the skip-sync flag first.
						StartCoroutine(CDataManager.Instance.ChageSeverCnToSever(false));
						
					}
					//버튼
					else if(strButton.Equals("Down"))
					{
						CLoginWrapper.Instance.isSkipSycDataWhenDownData = true;
						StartCoroutine(CDataManager.Instance.ChageSeverCnToSever(true));
					}
				}
				else  if(mPopupType == Map_Define.emAlertPopupType.emAlertPopupType_DataSyncFailed)
				{
					//버튼 - Offline으로 시작
					if(strButton.Equals("Offline"))
					{
						CDataManager.Instance.OffLineLogin();
					}
					//버튼
					else if(strButton.Equals("Retry"))
					{
						// Retry calls LoginOk itself only when no callback is handling the retry.
						if(!isCallback)
							CLoginWrapper.Instance.LoginOk();
					}
				}
				else if(mPopupType == Map_Define.emAlertPopupType.emAlertPopupType_ServerConnectFailed)
				{
					//버튼
					if(strButton.Equals("Offline"))
					{
						// During an in-game login, only the pending requests are stopped and the
						// online state is left unchanged.
						if(CLoginWrapper.Instance.isInGameLogin == true)
						{
							//콜중인 모든 request를 중단
							CLoginWrapper.Instance.StopAllCoroutines();
						}
						else
						{
							CLoginWrapper.Instance.StopAllCoroutines();
							// Outside in-game login the player is marked offline, and the title
							// screen, if present, hides its loading view and shows its button set
							// 3.
							Singleton<MyInfo>.Instance.isOnline = false;

							if(CTitleManager.Instance != null)
							{
								CTitleManager.Instance.Show_Loading(false);
								//off line으로 play 시작하도록 처리
								CTitleManager.Instance.ShowButton(3);
							}
						}
					}
				}
				else if(mPopupType == Map_Define.emAlertPopupType.emAlertPopupType_ServerPossible)
				{
					//버튼
					if(strButton.Equals("Online"))
					{
						Singleton<MyInfo>.Instance.isOnline = true;
						// Both answers clear IsBreak; only "Online" also shows the indicator.
						CLoginWrapper.Instance.IsBreak = false;
						Show_Indicator(true);
					}
					//버튼
					else if(strButton.Equals("Offline"))
					{
						Singleton<MyInfo>.Instance.isOnline = false;
						CLoginWrapper.Instance.IsBreak = false;
					}
				}
				else if(mPopupType == Map_Define.emAlertPopupType.emAlertPopupType_PrevData)
				{
					//버튼
					if(strButton.Equals("Ok"))
					{
						StartCoroutine(CDataManager.Instance.ChageSeverCnToSever(false));
					}
					//버튼
					else if(strButton.Equals("No"))
					{
						Singleton<MyInfo>.Instance.isOnline = true;
						CLoginWrapper.Instance.IsBreak = false;
					}
				}
				else if(mPopupType == Map_Define.emAlertPopupType.emAlertPopupType_FailConnectFaceBook)
				{
					//버튼
					if(strButton.Equals("Play"))
					{
						// The indicator is shown in every scene except the title scene.
						if(!Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
						{
							CMainSceneManager.Instance.Show_Indicator(true);	
						}

						CLoginWrapper.Instance.isFBLogin = false;
						CLoginWrapper.Instance.IsBreak = false;
					}
				}
				else if(mPopupType == Map_Define.emAlertPopupType.emAlertPopupType_DataError)
				{
					if(strButton.Equals("Ok"))
					{
						if(!Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
						{
							CMainSceneManager.Instance.Show_Indicator(true);	
						}
						
						//모든 팝업 닫기
						CMainSceneManager.Instance.Destroy_AllPopup();
						
						//11월 28일 
						CMainSceneManager.Instance.m_bBlockMapStageTouch = false;
						
						// The object pool is cleared only when the loaded level is the map scene
						// and the scene-change manager also reports MapScene.
						if(Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene))
						{	
							//MapScene 일때
							if(CSceneChageManager.Instance.emType == CSceneChageManager.emSceneType.MapScene)
							{
								//pooling 정리
								CPoolManager.Instance.Object_Clear();
							}
						}
						
						// From the title scene it switches to the second title scene; from any
						// other scene it switches back to the title scene.
						if(Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
						{
							SceneManager.SwitchScene(SceneManager.strSceneNameTitleScene2);
						}
						else	
						{
							SceneManager.SwitchScene(SceneManager.strSceneNameTitleScene);
						}
					}
				}
				else if(mPopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteServer)
				{
					//버튼
					if(strButton.Equals("Ok"))
					{
						// DeleteServer and DeleteDevice send different channel options and record
						// m_nDataChoice 0 or 1, then close welcome-back with an empty label so no
						// exit popup follows.
						CLoginWrapper.Instance.Select_Option(NMChannelConnectOptionType.UpdateChannelConnection);
						m_nDataChoice = 0;
						Destroy_PopupWelcomeBack("");
						
						// The indicator is shown only when the flow began from the login button.
						if (CLoginWrapper.Instance.IsFbButtonClick)
						{
							CMainSceneManager.Instance.Show_Indicator(true);
						}
					}
				}
				else if(mPopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteDevice)
				{
					//버튼
					if(strButton.Equals("Ok"))
					{
						CLoginWrapper.Instance.Select_Option(NMChannelConnectOptionType.LoadChannelConnection);
						m_nDataChoice = 1;
						Destroy_PopupWelcomeBack("");
						
						if (CLoginWrapper.Instance.IsFbButtonClick) 
						{
							CMainSceneManager.Instance.Show_Indicator(true);
						}
					}
				}
				else if(mPopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeletePrevServer)
				{
					//버튼
					if(strButton.Equals("Ok"))
					{
						StartCoroutine(CDataManager.Instance.ChageSeverCnToSever(false));
						Destroy_PopupWelcomeBack("");
					}
				}
				else if(mPopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeletePrevDevice)
				{
					//버튼
					if(strButton.Equals("Ok"))
					{
						Singleton<MyInfo>.Instance.isOnline = true;
						CLoginWrapper.Instance.IsBreak = false;
						Destroy_PopupWelcomeBack("");
					}
				}
				else if(mPopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteMultiDeviceServer)
				{
					//버튼
					if(strButton.Equals("Ok"))
					{
						// The multi-device server choice starts a separate CDataManager coroutine,
						// while the device choice below only sets flags.
						StartCoroutine(CDataManager.Instance.ChageDataDivecToSever());
						Destroy_PopupWelcomeBack("");
					}
				}
				else if(mPopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteMultiDeviceDevice)
				{
					//버튼
					if(strButton.Equals("Ok"))
					{
						CLoginWrapper.Instance.isSkipSycDataWhenDownData = true;
						CLoginWrapper.Instance.IsBreak = false;
						Destroy_PopupWelcomeBack("");
					}
				}

			}
		}
	}


	//MapCamera setting
	void Init_MapCamera()
	{
		// Forwards to the map UI manager only when one exists in the current scene.
		if(CMapUIManager.Instance != null)
		{
			CMapUIManager.Instance.Init_MapCamera();
		}
	}
	
	//등장 팝업 수
	int GetPopupCount()
	{
		int				nPopupCount = 0;
		
		return nPopupCount;
	}

#region ==== Talk Event (게임 종료 )
	public void Show_FirstTalk()
	{
		StartCoroutine(Cor_Show_FirstTalk());
	}
	
	IEnumerator Cor_Show_FirstTalk()
	{
		// Starts the talk sequence with a fixed value.
		CTalkManager.Instance.Start_Talk(30000);
		
		yield return null;
	}



#endregion
#region == Result Popup ==
	public void Create_PopupResult()
	{
		StartCoroutine(Cor_Create_PopupResult());
	}

	//이벤트 팝업 생성
	private IEnumerator Cor_Create_PopupResult()
	{

		// Unlike most creators, the prefab is loaded again on every call, and the clear or fail
		// prefab is picked by iStage_clean.
		if(m_ObjPopupResult == null)
		{
			// A value of 1 or more counts as a clear; 0 or below loads the fail popup.
			if(CFileManger.Instance.mcd_gameResultnew.iStage_clean >= 1)
			{
				//결과 팝업
				Prefab_PopupResult = Resources.Load("NewResources/Prefabs/Popup/Popup_StageClear") as GameObject;
			
				m_ObjPopupResult = Instantiate(Prefab_PopupResult, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				m_ObjPopupResult.GetComponent<RectTransform>().SetParent(m_Root1Offset.transform, false);
				m_ObjPopupResult.GetComponent<CPopupResultClear>().Init_Popup();

			}
			else
			{
				//결과 팝업
				Prefab_PopupResult = Resources.Load("NewResources/Prefabs/Popup/Popup_Stagefail") as GameObject;
				
				m_ObjPopupResult = Instantiate(Prefab_PopupResult, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				m_ObjPopupResult.GetComponent<RectTransform>().SetParent(m_Root1Offset.transform, false);
				// On this path the fail popup is initialized with the current stage number, not
				// through Init_Popup as in Show_ResultPopup.
				m_ObjPopupResult.GetComponent<CPopupStageBase>().Init(CFileManger.mcd_userInfo.iStage_current);
			
			}
			
			//효과음 
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}

		yield return 0;
	}


	public IEnumerator Show_ResultPopup()
	{
		bool bTutorialReward = false;
		// The tutorial reward replaces the result popup only when auto start is on, the first
		// stage's clear count is exactly 1 and this result is a clear, for example the first win
		// on stage one.
		if(CMainSceneManager.Instance.m_bAutoStart && CFileManger.Instance.listStageMapInfo[0].iStage_ClearCount == 1 && CFileManger.Instance.mcd_gameResultnew.iStage_clean >= 1)
		{
			//튜토리얼 보상 팝업
			bTutorialReward = true;
		}

		//튜토리얼 보상 만들기 
		if(bTutorialReward)
		{
			CMainSceneManager.Instance.Create_PopupTutorialReward();
		}
		else
		{

				// Same clear or fail choice as Cor_Create_PopupResult, but the fail popup is set
				// up through CPopupResultFail.Init_Popup.
				if(m_ObjPopupResult == null)
				{
					if(CFileManger.Instance.mcd_gameResultnew.iStage_clean >= 1)
					{
						//결과 팝업
						Prefab_PopupResult = Resources.Load("NewResources/Prefabs/Popup/Popup_StageClear") as GameObject;
						
						m_ObjPopupResult = Instantiate(Prefab_PopupResult, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
						m_ObjPopupResult.GetComponent<RectTransform>().SetParent(m_Root1Offset.transform, false);
						m_ObjPopupResult.GetComponent<CPopupResultClear>().Init_Popup();
						
					}
					else
					{
						//결과 팝업
						Prefab_PopupResult = Resources.Load("NewResources/Prefabs/Popup/Popup_Stagefail") as GameObject;
						
						m_ObjPopupResult = Instantiate(Prefab_PopupResult, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
						m_ObjPopupResult.GetComponent<RectTransform>().SetParent(m_Root1Offset.transform, false);
						m_ObjPopupResult.GetComponent<CPopupResultFail>().Init_Popup();
						
					}
					
					//효과음 
					CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
				}

		}

		yield return 0;
	}

	
	//이벤트 팝업 제거
	public void	Destroy_PopupResult()
	{

		if(m_ObjPopupResult != null)
		{
			Destroy(m_ObjPopupResult);
			m_ObjPopupResult = null;
			// Besides removing the popup, this clears m_bAutoStart so the next result is not
			// treated as an auto-started stage.
			Prefab_PopupResult = null;

			//스테이지 바로 시작 
			CMainSceneManager.Instance.m_bAutoStart = false;
		
		}

	}

	//이벤트 팝업 제거
	public IEnumerator corDestroy_PopupResult()
	{
		// Coroutine form that removes the result popup but leaves m_bAutoStart as it is.
		if(m_ObjPopupResult != null)
		{
			Destroy(m_ObjPopupResult);
			m_ObjPopupResult = null;
			Prefab_PopupResult = null;
			
		}
		
		yield return 0;
		
	}

#endregion


#region == InGameMenu Popup ==
	public void Create_PopupInGameSetting()
	{
		StartCoroutine(Cor_Create_PopupInGameSetting());
	}

	private IEnumerator Cor_Create_PopupInGameSetting()
	{
		if(m_ObjPopupInGameSetting == null)
		{
			if(Prefab_PopupInGameSetting == null)
			{
				Prefab_PopupInGameSetting = Resources.Load("NewResources/Prefabs/Popup/Popup_IngameSetting") as GameObject;
			}
			
			m_ObjPopupInGameSetting = Instantiate(Prefab_PopupInGameSetting, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			// The in-game setting popup goes under m_Root2Offset, while most other popups here go
			// under m_Root1Offset.
			m_ObjPopupInGameSetting.transform.SetParent(m_Root2Offset.transform, false);
			m_ObjPopupInGameSetting.transform.localScale = new Vector3(1, 1, 1);
			
			m_ObjPopupInGameSetting.GetComponent<Popup_KaKaoInGameSetting>().Init_Popup();
			
			//효과음 
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}
		
		yield return 0;
	}
	
	//팝업 InGameMenu 제거
	public void	Destroy_PopupInGameSetting()
	{
		if(m_ObjPopupInGameSetting != null)
		{
			Destroy(m_ObjPopupInGameSetting);
			m_ObjPopupInGameSetting = null;
			Prefab_PopupInGameSetting = null;
			
			//현재 scene과 map인지 확인
			//scene 호출 상태가 map이면
			//현재 scene이 map이면
			if (Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene))
			{
				// Game control is restored only when the map scene is loaded but the scene-change
				// manager reports a scene other than MapScene.
				if (CSceneChageManager.Instance.emType != CSceneChageManager.emSceneType.MapScene)
				{
					CGameManager.Instance.SetControl();
				}
			}
		}
	}

#endregion


#region == StoryBook Popup ==

	//팝업 
	public IEnumerator Create_PopupStoryBook()
	{
		// Callers can yield on this to wait until the story book has been shown or skipped.
		yield return StartCoroutine(Cor_Create_PopupStoryBook());
	}
	
	//팝업 
	public IEnumerator Cor_Create_PopupStoryBook()
	{
		// Waits half a second first, so stop_StoryBook can be set during that time to cancel the
		// popup.
		yield return new WaitForSeconds(0.5f);
		
		//스탑 중이면 작동 금지 
		if(stop_StoryBook == true)
		{
			// The stop flag is used once: it is reset here, so the next request goes ahead.
			stop_StoryBook = false;
			yield break;
		}

		if(m_ObjPopupStoryBook == null)
		{
			//터치 제한 
			CMapUIManager.Instance.SetStageButtonTouchBlock(true);
			
			
			if(Prefab_PopupStoryBook == null)
			{
				Prefab_PopupStoryBook = Resources.Load("NewResources/Prefabs/Popup/Popup_StoryBook") as GameObject;
			}
			
			m_ObjPopupStoryBook = Instantiate(Prefab_PopupStoryBook, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			// With the one-argument SetParent the popup keeps its world position, unlike the
			// popups that pass false.
			m_ObjPopupStoryBook.transform.SetParent (m_Root1Offset.transform);
			m_ObjPopupStoryBook.transform.localScale = new Vector3(1, 1, 1);
			
			
			m_ObjPopupStoryBook.GetComponent<CPopupStoryBookManager>().Init_Popup();
			
			//효과음 
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}

		yield return null;
	}
	
	//자동 진행 추가  
	IEnumerator Check_EndStoryBook()
	{
	
	
		// After an automatic close, the game may open the next episode or a ticket popup; after a
		// player's click it only unblocks stage touch and resets is_HumanClick.
		if(CMainSceneManager.Instance.is_HumanClick == false)
		{
			//자동 진행 넣기 
			if(CFileManger.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max-1].iLine_Number < CFileManger.Instance.mcd_defineStageInfo.iMaxStage)
			{
				// Uses the entry for the highest reached stage, index iStage_max - 1, so
				// iStage_max must be at least 1 and within the list.
				if( CFileManger.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max-1].iEpisode_Open == 0 )
				{
					// An episode that is not yet open (iEpisode_Open 0) gets the new-episode popup
					// instead of a ticket.
					Create_PopupNewEpisode(Map_Define.emPopupNewEpisodeType.emPopupNewEpisodeType_Open);
				}
				else
				{
					//4월 23일
					if(CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew,"0").Equals("1") == false)
					{
						//공모전 초기화  중 에피소드
						CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew, "1");


						CFileManger.mcd_userInfo.lTicketTime = 0;

						// If any of the three ticket-friend fields is "0", the timer starts in
						// mode 1; only when all three are set does it start in mode 0.
						if(CFileManger.Instance.mcd_episodeInfo.strTicketFriend1.Equals("0") || 
						   CFileManger.Instance.mcd_episodeInfo.strTicketFriend2.Equals("0") ||
						   CFileManger.Instance.mcd_episodeInfo.strTicketFriend3.Equals("0"))
						{
							//친구에 맞게
							CTicketTimeManager.Instance.Start_CheckTime(1);
						}
						else
						{
							CTicketTimeManager.Instance.Start_CheckTime(0);
						}
					}

					CMainSceneManager.Instance.Create_PopupTicket(ticket_Index);
				

				}
				
				// Stage touch is unblocked on every path, undoing the block set when the story
				// book was created.
				CMapUIManager.Instance.SetStageButtonTouchBlock(false);
			}
			else
			{
				CMapUIManager.Instance.SetStageButtonTouchBlock(false);
			}
			
		}
		else if(CMainSceneManager.Instance.is_HumanClick == true)
		{
			CMapUIManager.Instance.SetStageButtonTouchBlock(false);
			CMainSceneManager.Instance.is_HumanClick = false;
		}
		
		
		yield return 0;
		
	}
	
	
	//팝업 제거
	public void	Destroy_PopupStoryBook()
	{
		if(m_ObjPopupStoryBook != null)
		{
			Destroy(m_ObjPopupStoryBook);
			m_ObjPopupStoryBook = null;
			Prefab_PopupStoryBook = null;
		}

		
		//자동 진행 추가 
		StartCoroutine(Check_EndStoryBook());
	}

#endregion


#region == Alram Setting Popup ==
	public void Create_PopupAlramSetting()
	{
		StartCoroutine(Cor_Create_PopupAlramSetting());
	}
	
	private IEnumerator Cor_Create_PopupAlramSetting()
	{
		if(m_ObjPopupAlramSetting == null)
		{
			if(Prefab_PopupAlramSetting == null)
			{
				Prefab_PopupAlramSetting = Resources.Load("NewResources/Prefabs/Popup/Popup_AlramSetting") as GameObject;
			}
			
			m_ObjPopupAlramSetting = Instantiate(Prefab_PopupAlramSetting, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			m_ObjPopupAlramSetting.transform.SetParent(m_Root1Offset.transform, false);
			m_ObjPopupAlramSetting.transform.localScale = new Vector3(1, 1, 1);
			
			m_ObjPopupAlramSetting.GetComponent<CPopupAlram>().Init_Popup();
			
			//효과음 
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}

		yield return 0;
	}
	
	/// <summary>
	/// The four flags are compared with m_stSetup; a change only to bPhotoAll does not send
	/// anything, but when a send happens all five values go to the server.
	/// </summary>
	public void	Destroy_PopupAlramSetting(bool bGame, bool bKakao, bool bNotice, bool bNightNotice, bool bPhotoAll)
	{
		if(m_ObjPopupAlramSetting != null)
		{
			Destroy(m_ObjPopupAlramSetting);
			m_ObjPopupAlramSetting = null;
			Prefab_PopupAlramSetting = null;
			
			//저장
			if(bGame != CMainSceneManager.Instance.m_stSetup.bGamePush || bKakao != CMainSceneManager.Instance.m_stSetup.bKaKaoMessage
			   || bNotice != CMainSceneManager.Instance.m_stSetup.bNoticePush || bNightNotice != CMainSceneManager.Instance.m_stSetup.bNightNoticePush)
			{
				StartCoroutine(CDataManager.Instance.SendKakaoUserSettingToServer (bGame, bKakao, bNotice, bNightNotice, bPhotoAll));
			}
		}
	}

	#endregion



#region == Setting Popup ==
	public void Create_PopupSetting()
	{
		// Setting does not open while a stage-ready, social, mailbox or shop popup is present;
		// each check returns before any coroutine starts.
		if (m_ObjPopupStageReady != null)
		{
			return;
		}
		
		if (m_ObjPopupSocial != null)
		{
			return;
		}
		
		if (m_ObjPopupMailBox != null)
		{
			return;
		}
		if (m_ObjPopupShop != null)
		{
			return;
		}

		StartCoroutine(Cor_Create_PopupSetting());
	}
	
	private IEnumerator Cor_Create_PopupSetting()
	{
		if(m_ObjPopupSetting == null)
		{
			if(Prefab_PopupSetting == null)
			{
				Prefab_PopupSetting = Resources.Load("NewResources/Prefabs/Popup/Popup_Setting") as GameObject;
			}
			
			m_ObjPopupSetting = Instantiate(Prefab_PopupSetting, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			m_ObjPopupSetting.transform.SetParent(m_Root1Offset.transform, false);
			m_ObjPopupSetting.transform.localScale = new Vector3(1, 1, 1);
			
			m_ObjPopupSetting.GetComponent<Popup_KakaoSetting>().Init_Popup();
			
			//효과음 
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}

		yield return 0;
	}
	
	//new 설정 제거
	public void	Destroy_PopupSetting()
	{
		// Closing settings saves nothing here; it only releases the instance and the cached
		// prefab.
		if(m_ObjPopupSetting != null)
		{
			Destroy(m_ObjPopupSetting);
			m_ObjPopupSetting = null;
			Prefab_PopupSetting = null;
		}
	}

	#endregion

#region == MapThemeDownLoad Popup ==
	public void Create_PopupThemeDownLoad()
	{
		StartCoroutine(Cor_Create_PopupThemeDownLoad());
	}
	
	//팝업 
	public IEnumerator Cor_Create_PopupThemeDownLoad()
	{
		if(m_ObjPopupThemeDownLoad == null)
		{
			if(Prefab_PopupThemeDownLoad == null)
			{
				Prefab_PopupThemeDownLoad = Resources.Load("NewResources/Prefabs/Popup/Popup_ThemeDownLoad") as GameObject;
			}
			
			m_ObjPopupThemeDownLoad = Instantiate(Prefab_PopupThemeDownLoad, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			// Also uses the one-argument SetParent, so world position is kept while it is
			// reparented under m_Root1Offset.
			m_ObjPopupThemeDownLoad.transform.SetParent (m_Root1Offset.transform);
			m_ObjPopupThemeDownLoad.transform.localScale = new Vector3(1, 1, 1);
			
			m_ObjPopupThemeDownLoad.GetComponent<CPopupThemeDownLoadManager>().Init_Popup();

			//효과음 
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}
		
		// Public and yielding only at the end, so callers can start it directly or yield on it;
		// the popup exists in both cases once it starts.
		yield return 0;
	}
#endregion

}
