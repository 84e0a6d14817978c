/*
 * Shows an event popup whose board slides in, then shows the event's main image from a local file
 * or, if none exists, from the event download path. Init_Popup stores the event data and starts
 * the slide-in, and the tween's finish callback runs Show_EventImage, which starts
 * DownLoadUserImage by name. Both buttons record in _bGoEvent which one was pressed and slide the
 * board out. The slide-out tween then calls Destroy_Popup, which hands that flag to the main scene
 * manager.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class CPopupMainEvent : CBasePopup
{
	public UGUI_CustomText m_UITextButton;
	public RectTransform pic;

	private CFileManger.mcd_KakaoEventGood _EventData;
	private bool _bGoEvent;


	/// <summary>
	/// Used by both StartCoroutine and StopCoroutine: a coroutine started by name can only be
	/// stopped by that name, so this must match the DownLoadUserImage method name.
	/// </summary>
	private string _strCorDownLoadPhoto = "DownLoadUserImage";
	#region Override BasePopup Method
	//오버라이드 메소드
	public override void OnInit()
	{
	}
	public override void OnRenewal()
	{
	}
	public override void Callback_ClosePopup()
	{
	}
	public override void OnScreenChange(emOrientation type)
	{
	}
	#endregion

	private void OnDestroy()
	{
		StopCoroutine(_strCorDownLoadPhoto);
	}

	/// <summary>
	/// 팝업 초기화
	/// </summary>
	public void Init_Popup(CFileManger.mcd_KakaoEventGood Eventdata)
	{
		_EventData = Eventdata;	

		// Parks the board at the slide-in's start height, 2000 units up, so it stays off-screen
		// until the tween begins.
		_objMainBoard.transform.localPosition = new Vector3(0.0f, 2000.0f, 0.0f);

		CLocalizeManager.LocalizeLabel(m_UITextButton, "ID_PopupMainEvent_Button");
		Move_LargeBoard(false);
	}

	/// <summary>
	/// 메인팝업 닫혔을때, 호출되는 메소드
	/// </summary>
	private void Destroy_Popup()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMainEvent(_bGoEvent);
	}

	/// <summary>
	/// 닫기 버튼.
	/// </summary>
	public void Click_CloseButton()
	{
		_bGoEvent = false;
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
		Move_LargeBoard(true);
	}

	/// <summary>
	/// 이벤트 보러가기 버튼
	/// </summary>
	public void Click_GoEventButton()
	{
		_bGoEvent = true;
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		Move_LargeBoard(true);
	}

	public void Move_LargeBoard(bool isClose)
	{
		if (!isClose)   //큰배경 나오기
		{
			transform.localPosition = Vector3.zero;

			TweenPosition TP = null;

			if (_objMainBoard.GetComponent<TweenPosition>() == null) TP = _objMainBoard.AddComponent<TweenPosition>();
			else TP = _objMainBoard.GetComponent<TweenPosition>();

			TP.ResetToBeginning();
			TP.from = new Vector3(0, 2000, 0);
			TP.to = new Vector3(0, 0, 0);
			TP.duration = 0.5f;
			TP.ignoreTimeScale = false;
			// The curve value blends from into to: at 0.7 of the 0.5 s it is 1.05, which puts the
			// board at y = 2000 + 1.05 × (0 − 2000) = −100, a small overshoot before it settles at
			// 0.
			TP.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(0.7f, 1.05f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));
			///Callback 함수 설정.
			EventDelegate _onFinished = new EventDelegate();

			// The callback is bound by method name, so renaming Show_EventImage stops the image
			// from loading.
			_onFinished.Set(gameObject.GetComponent<CPopupMainEvent>(), "Show_EventImage");

			TP.SetOnFinished(_onFinished);
			TP.Play();
		}
		else  //큰배경 사라지기
		{
			TweenPosition TP = null;

			if (_objMainBoard.GetComponent<TweenPosition>() == null) TP = _objMainBoard.AddComponent<TweenPosition>();
			else TP = _objMainBoard.GetComponent<TweenPosition>();

			TP.ResetToBeginning();
			TP.from = new Vector3(0, -2000, 0);
			TP.to = new Vector3(0, 0, 0);
			TP.duration = 0.5f;
			TP.ignoreTimeScale = false;

			// With from −2000 and to 0, the curve 1 → 1.05 → 0 starts the board at 0, lifts it to
			// y = 100 at 0.3 of the time, then drops it to −2000, below the screen.
			TP.animationCurve = new AnimationCurve(new Keyframe(0f, 1f, 0f, 0f), new Keyframe(0.3f, 1.05f, 0f, 0f), new Keyframe(1f, 0f, 0f, 0f));

			///Callback 함수 설정.
			EventDelegate _onFinished = new EventDelegate();

			_onFinished.Set(gameObject.GetComponent<CPopupMainEvent>(), "Destroy_Popup");

			TP.SetOnFinished(_onFinished);

			TP.Play();
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
		}
	}


	void Show_EventImage()
	{
		StartCoroutine(_strCorDownLoadPhoto);
	}

	IEnumerator DownLoadUserImage()
	{
		if (_EventData.strMain_URL.Equals("-1") || string.IsNullOrEmpty(_EventData.strMain_URL))
		{
			pic.gameObject.SetActive(false);
			yield break;
		}

		string strDir = CPathManger.getBasePath() + "/";

		// The file name joins the event number and the image name, e.g. event 12 with main.png
		// gives basePath/12_main.png. An existing file skips the download.
		string savePath = CPathManger.getBasePath() + "/" + _EventData.strEvent_No + "_" + _EventData.strMain_URL;

		if (!File.Exists(savePath))
		{
			string urlPath = SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.m_strEventUrl + _EventData.strEvent_No + "/" + _EventData.strMain_URL;

			WWW www = new WWW(urlPath);

			float fCurrectTime = 0;

			// Adds up scaled frame time, and after more than 8 seconds it gives up and hides the
			// picture.
			while (!www.isDone)
			{
				fCurrectTime += Time.deltaTime;
				if (fCurrectTime > 8)
				{
					pic.gameObject.SetActive(false);
					yield break;
				}
				yield return 0;
			}

			if (www.isDone)
			{
				if (www.error == null)
				{
					Texture2D img = new Texture2D(128, 128, TextureFormat.RGB24, false);
					www.LoadImageIntoTexture(img);
					if (!MyUtil.isErrorImage(img))
					{
						try
						{
							// Saves the downloaded encoded bytes, not the texture, so the file
							// branch below can decode them with LoadImage. CreateNew throws if the
							// file exists, and the catch then hides the picture.
							FileStream fs = new FileStream(savePath, FileMode.CreateNew);
							fs.Seek(0, 0);
							fs.Write(www.bytes, 0, www.bytes.Length);
							fs.Close();

							pic.gameObject.SetActive(true);
							pic.GetComponent<RawImage>().texture = img;
						}
						catch (Exception e)
						{
							UnityEngine.Debug.LogError("Exception : " + e);
							pic.gameObject.SetActive(false);
						}
					}
					else
					{
						pic.gameObject.SetActive(false);
					}
					img = null;
				}
				else
				{
					pic.gameObject.SetActive(false);
				}
			}
			else
			{
				pic.gameObject.SetActive(false);
			}
		}
		else
		{
			WWW www = new WWW("file://" + savePath);

			yield return www;

			if (www.isDone)
			{
				if (www.error == null)
				{
					pic.gameObject.SetActive(true);
					Texture2D tex = new Texture2D(128, 128, TextureFormat.RGB24, false);
					tex.LoadImage(www.bytes);
					pic.gameObject.SetActive(true);
					pic.GetComponent<RawImage>().texture = tex;
				}
				else
				{
					pic.gameObject.SetActive(false);
				}
			}
			else
			{
				pic.gameObject.SetActive(false);
			}
		}
	}
}
