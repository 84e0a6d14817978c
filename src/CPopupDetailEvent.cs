/*
 * Shows the detail of one purchasable event item with its price and an image. Init_Popup stores
 * the event record, writes the price into the button label and slides the board in from the left.
 * When that tween finishes, Show_EventImage starts DownLoadUserImage by name, which shows a cached
 * copy of the detail image or downloads it from the CDN event URL and saves it. The buy button
 * starts BuyItem when CMainSceneManager's in-app flag is set and otherwise shows a message popup.
 * Closing slides the board back to the left, and the tween's end calls Destroy_Popup.
 */
using System.Collections;

using System.IO;



using UnityEngine;

using UnityEngine.UI;



public class CPopupDetailEvent : CBasePopup

{

	public UGUI_CustomText m_UITextButton;



	public RectTransform		pic;



	private CFileManger.mcd_KakaoEventGood _EventData;



	/// <summary>
	/// The download coroutine is started and stopped by this name. Unity stops a coroutine by
	/// string only when it was started with that string, which Show_EventImage does.
	/// </summary>
	private string				_strCorDownLoadPhoto = "DownLoadUserImage";



	#region implemented abstract members of CBasePopup



	public override void OnInit ()

	{



	}



	public override void OnRenewal ()

	{



	}



	public override void Callback_ClosePopup ()

	{

	}



	public override void OnScreenChange (emOrientation type)

	{

	}



	#endregion



	private void OnDestroy ()

	{

		// Stops an image download that is still running when the popup is destroyed.
		StopCoroutine (_strCorDownLoadPhoto);

	}



	public void Init_Popup (CFileManger.mcd_KakaoEventGood Eventdata)

	{

		_EventData = Eventdata;



		// Starts the board at the same x as the slide-in tween's from value.
		_objMainBoard.transform.localPosition = new Vector3(-1500.0f, 0.0f, 0.0f);



		// Puts two decimals after a dollar sign, so a price of 4.5 gives "$ 4.50"; the decimal
		// mark comes from the current culture.
		string strItemCost = "$ " + _EventData.fItem_Price.ToString ("f2");



		CLocalizeManager.LocalizeLabel (m_UITextButton, "ID_PopupDetailEvent_Button", strItemCost);



		Move_LargeBoard(false);

	}



	private void Destroy_Popup ()

	{

		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupDetailEvent();

	}



	public void Click_CloseButton ()

	{

		CCommonSoundManager.instance.PlayOneShot (CCommonSoundManager.EFFECT_SOUND.Button_Close);

		Move_LargeBoard(true);

	}



	public void Click_BuyItemButton ()

	{

		CCommonSoundManager.instance.PlayOneShot (CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

		if(SingletonNotCreate<CMainSceneManager>.Instance.m_bOnINAPP)

		{

			StartCoroutine(BuyItem ());

		}

		else

		{

			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_DontBuyNow);

		}

	}



	private IEnumerator BuyItem ()

	{

		SingletonNotCreate<CMainSceneManager>.Instance.m_bOnINAPP = true;



		if(SingletonNotCreate<CMainSceneManager>.Instance.m_bOnINAPP)

		{

			yield return StartCoroutine( Singleton<CDataManager>.Instance.SendKakaoPurchaseItemDataToServer( _EventData.iItem_No));

		}

		else

		{

			yield return StartCoroutine( Singleton<CDataManager>.Instance.SendBuyItemDataToSever());

		}





	}



	public void Move_LargeBoard(bool isClose)

	{

		if (isClose == false) 

		{

			

			transform.localPosition = Vector3.zero;



			TweenPosition tweenMove = null;

			if (null == _objMainBoard.GetComponent<TweenPosition>())

			{

				tweenMove = _objMainBoard.AddComponent<TweenPosition>();

			}

			else

			{

				tweenMove = _objMainBoard.GetComponent<TweenPosition>();

			}

			

			tweenMove.ResetToBeginning();

			tweenMove.from = new Vector3(-1500.0f, 0.0f, 0.0f);

			tweenMove.to = new Vector3(0.0f, 0.0f, 0.0f);

			tweenMove.duration = 0.5f;

			tweenMove.ignoreTimeScale = false;



			tweenMove.animationCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 0.0f),

				new Keyframe(0.7f, 1.05f, 0.0f, 0.0f),

				new Keyframe(1.0f, 1.0f, 0.0f, 0.0f));

			

			// The detail image is requested only after the slide-in finishes, through this
			// callback naming Show_EventImage.
			EventDelegate onDelegate = new EventDelegate ();

			onDelegate.Set (gameObject.GetComponent<CPopupDetailEvent> (), "Show_EventImage");

			tweenMove.SetOnFinished (onDelegate);





			tweenMove.Play();

		}

		else

		{

			TweenPosition tweenMove = null;

			if (null == _objMainBoard.GetComponent<TweenPosition>())

			{

				tweenMove = _objMainBoard.AddComponent<TweenPosition>();

			}

			else

			{

				tweenMove = _objMainBoard.GetComponent<TweenPosition>();

			}

			

			tweenMove.ResetToBeginning();

			tweenMove.from = new Vector3(-1500.0f, 0.0f, 0.0f);

			tweenMove.to = new Vector3(0.0f, 0.0f, 0.0f);

			tweenMove.duration = 0.5f;

			tweenMove.ignoreTimeScale = false;

			

			// The position is -1500 × (1 - curve): 0 at the start, +75 at the 1.05 key, then
			// -1500, so the board leaves to the left where it came in.
			tweenMove.animationCurve = new AnimationCurve(new Keyframe(0.0f, 1.0f, 0.0f, 0.0f),

				new Keyframe(0.3f, 1.05f, 0.0f, 0.0f),

				new Keyframe(1.0f, 0.0f, 0.0f, 0.0f));

			

			EventDelegate onDelegate_LaegePopup = new EventDelegate ();

			onDelegate_LaegePopup.Set (gameObject.GetComponent<CPopupDetailEvent> (), "Destroy_Popup");

			tweenMove.SetOnFinished (onDelegate_LaegePopup);

			

			tweenMove.Play();



			CCommonSoundManager.instance.PlayOneShot (CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);

		}

	}



	private void	Show_EventImage()

	{

		StartCoroutine (_strCorDownLoadPhoto);

	}



	/// <summary>
	/// Returns true only when path resolves to something strictly inside dir. The separator
	/// appended to dir keeps "/base" from matching "/base2/x", and the length test excludes dir
	/// itself. Any exception from GetFullPath, such as one for invalid characters, yields false.
	/// </summary>
	private static bool IsPathInsideDir (string dir, string path)
	{
		try
		{
			string strFullDir = Path.GetFullPath (dir);
			if (!strFullDir.EndsWith (Path.DirectorySeparatorChar.ToString ()) && !strFullDir.EndsWith (Path.AltDirectorySeparatorChar.ToString ()))
				strFullDir += Path.DirectorySeparatorChar;

			string strFullPath = Path.GetFullPath (path);
			return strFullPath.StartsWith (strFullDir, System.StringComparison.Ordinal) && strFullPath.Length > strFullDir.Length;
		}
		catch (System.Exception)
		{
			return false;
		}
	}



	

	IEnumerator DownLoadUserImage()

	{

		// An empty detail URL or "-1" means there is no image, so the picture is hidden.
		if (string.IsNullOrEmpty (_EventData.strDetail_URL) || _EventData.strDetail_URL.Equals ("-1")) 
		{
			pic.gameObject.SetActive(false);
			yield break;
		}

		string strDir = CPathManger.getBasePath () + "/";

		// The cached file name joins the event number and the URL value. A value whose '..'
		// segments resolve outside the base directory hides the picture and the file is neither
		// read nor written.
		string savePath = CPathManger.getBasePath () + "/" + _EventData.strEvent_No + "_" + _EventData.strDetail_URL;

		if (!IsPathInsideDir (strDir, savePath))
		{
			pic.gameObject.SetActive(false);
			yield break;
		}

		if(File.Exists(savePath) == false) 

		{

			string urlPath = SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.m_strEventUrl + _EventData.strEvent_No +"/"+ _EventData.strDetail_URL;

			

			WWW www = new WWW(urlPath);

			

			// Adds up frame time toward an 8 second limit; past it the picture is hidden and the
			// download is abandoned.
			float fCurrectTime = 0.0f;

			while(!www.isDone)

			{

				fCurrectTime += Time.deltaTime;



				if(fCurrectTime > 8.0f)

				{

					pic.gameObject.SetActive(false);

					yield break;

				}



				yield return 0;

			}

			

			if(www.isDone)

			{

				if(www.error == null)

				{

					// LoadImageIntoTexture replaces the 128×128 size with the downloaded image's
					// own size.
					Texture2D img = new Texture2D(128, 128, TextureFormat.RGB24, false);

					www.LoadImageIntoTexture(img);

					

					if(!MyUtil.isErrorImage(img))

					{

						try

						{

							// CreateNew throws if the file already exists. The catch logs the
							// error and hides the picture, so the image is not shown in that case.
							FileStream fs = new FileStream(savePath, FileMode.CreateNew);

							fs.Seek(0, SeekOrigin.Begin);

							fs.Write (www.bytes, 0, www.bytes.Length);

							fs.Close();

							pic.gameObject.SetActive(true);

							pic.GetComponent<RawImage>().texture = img;

						}

						catch (System.Exception e)

						{

							Debug.LogError("Exception : " + e);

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

			

			if(www.isDone)

			{

				if(www.error == null)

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
