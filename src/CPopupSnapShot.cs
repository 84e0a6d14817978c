/*
 * Handles the snapshot popup's buttons. Save and share both write the webcam's ScreenShot, and all
 * further work waits for the save callback. On failure only a fail notice opens. On success the
 * matching notice opens, MyInfo's reward event is pointed at CallRewardPopup, and the SNS record
 * is queued in CFileManger and sent to the server. Decorate and cancel hand control to
 * CSnapShotSceneManager.
 */
using UnityEngine;

/// <summary>
/// 찍은 사진 팝업 (CSnapShotSceneManager._PrefabPopUpSnapShot): 저장, 공유, 꾸미기, 취소.
/// 저장과 공유는 사진을 PNG로 남기고 SNS 기록(6 저장, 5 공유)을 서버에 보낸다; 첫 공유 보상은 서버가 주고 보상 팝업이 뜬다.
/// </summary>
public class CPopupSnapShot : MonoBehaviour
{
	/// <summary>
	/// Undoes the reward hook that Save_Picture sets, so MyInfo stops holding the scene manager's
	/// callback once the popup is gone.
	/// </summary>
	void OnDestroy()
	{
		Singleton<MyInfo>.Instance.SnapShotRewardReceiveEvent = null;
	}

	public void Click_SaveButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		Save_Picture(emSNSLogType.snapShotSave);
	}

	public void Click_ShareButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		Save_Picture(emSNSLogType.snapShotShare);
	}

	public void Click_DecorateButton()
	{
		SingletonNotCreate<CSnapShotSceneManager>.Instance.OnDecorateButton();
	}

	public void Click_CancelButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
		SingletonNotCreate<CSnapShotSceneManager>.Instance.PopupCanceled();
	}

	void Save_Picture(emSNSLogType emType)
	{
		CSnapShotWebcamManager webcam = SingletonNotCreate<CSnapShotWebcamManager>.Instance;
		webcam.SaveScreenShot(webcam.ScreenShot, (bool bSuccess) =>
		{
			if (!bSuccess)
			{
				if (emType == emSNSLogType.snapShotSave)
					Singleton<CSnapShotNotice>.Instance.OpenNoticeSaveFail();
				else
					Singleton<CSnapShotNotice>.Instance.OpenNoticeShareFail();
				return;
			}
			Debug.Log("CPopupSnapShot : " + CMainSceneManager.Instance.m_strSnapShotName);
			if (emType == emSNSLogType.snapShotSave)
				Singleton<CSnapShotNotice>.Instance.OpenNoticeSave();
			else
				Singleton<CSnapShotNotice>.Instance.OpenNoticeShare();
			Singleton<MyInfo>.Instance.SnapShotRewardReceiveEvent = SingletonNotCreate<CSnapShotSceneManager>.Instance.CallRewardPopup;
			SingletonNotCreate<CFileManger>.Instance.AddListSNS(emType);
			// The send coroutine runs on this popup, so destroying the popup stops it.
			StartCoroutine(Singleton<CDataManager>.Instance.SendSNSInfoToSever(false));
		});
	}
}
