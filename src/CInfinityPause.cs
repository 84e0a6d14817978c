using UnityEngine;

/// <summary>
/// 무한모드 일시 정지 팝업. 열리면 게임을 멈추고, 계속하기를 누르면 팝업을 닫고 게임을 이어 간다.
/// </summary>
public class CInfinityPause : MonoBehaviour
{
	public UGUI_CustomText m_UITextTitle = null;
	public UGUI_CustomText m_UITextContinue = null;
	public UGUI_CustomText m_UITextExit = null;

	public void Init_Popup()
	{
		this.transform.localPosition = Vector3.zero;

		CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupPause_Title");
		CLocalizeManager.LocalizeLabel(m_UITextContinue, "ID_PopupPause_Continue");
		CLocalizeManager.LocalizeLabel(m_UITextExit, "ID_PopupPause_Exit");

		if (CInBlockGame.Instance != null)
		{
			CInBlockGame.Instance.m_IsGamePause = true;
		}
	}

	/// <summary>
	/// 계속하기: 팝업을 지우면 CMainSceneManager 가 일시 정지를 푼다.
	/// </summary>
	public void Click_ContinueButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupInfinityPause(false);
	}

	/// <summary>
	/// 나가기: 팝업을 지우면 CMainSceneManager 가 보스와 블럭을 치우고 게임 오버로 보낸다.
	/// </summary>
	public void Click_ExitButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupInfinityPause(true);
	}
}
