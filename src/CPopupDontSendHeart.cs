/*
 * Tells the player that no more hearts can be sent, using CMainSceneManager's send counts.
 * Init_Popup parks the board at y = 2000, fills the description and button labels and slides the
 * board in. The OK button slides it down and out, and the tween's end calls Destroy_Popup by name
 * so CMainSceneManager removes the popup.
 */
using UnityEngine;

using UnityEngine.UI;



public class CPopupDontSendHeart : CBasePopup

{

	public UGUI_CustomText m_UITextDesc1;

	public UGUI_CustomText m_UITextButtonText;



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

		// Clears the label references when the popup object is destroyed.
		m_UITextDesc1 = null;

		m_UITextButtonText = null;

	}



	public void Click_OkButton ()

	{

		CCommonSoundManager.instance.PlayOneShot (CCommonSoundManager.EFFECT_SOUND.Button_Close);

		Move_LargeBoard(true);

	}



	private void Destroy_Popup ()

	{

		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupDontSendHeart();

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

			tweenMove.from = new Vector3(0.0f, 2000.0f, 0.0f);

			tweenMove.to = new Vector3(0.0f, 0.0f, 0.0f);

			tweenMove.duration = 0.5f;

			tweenMove.ignoreTimeScale = false;



			// At the 1.05 key at 70%, the board is at 2000 - 1.05 × 2000 = -100, just past its
			// rest position, before it settles at 0.
			tweenMove.animationCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 0.0f),

				new Keyframe(0.7f, 1.05f, 0.0f, 0.0f),

				new Keyframe(1.0f, 1.0f, 0.0f, 0.0f));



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

			tweenMove.from = new Vector3(0.0f, -2000.0f, 0.0f);

			tweenMove.to = new Vector3(0.0f, 0.0f, 0.0f);

			tweenMove.duration = 0.5f;

			tweenMove.ignoreTimeScale = false;

			

			tweenMove.animationCurve = new AnimationCurve(new Keyframe(0.0f, 1.0f, 0.0f, 0.0f),

				new Keyframe(0.3f, 1.05f, 0.0f, 0.0f),

				new Keyframe(1.0f, 0.0f, 0.0f, 0.0f));

			

			EventDelegate onDelegate_LaegePopup = new EventDelegate ();

			// This name string must match Destroy_Popup for the popup to be removed after the
			// slide-out.
			onDelegate_LaegePopup.Set (gameObject.GetComponent<CPopupDontSendHeart> (), "Destroy_Popup");

			tweenMove.SetOnFinished (onDelegate_LaegePopup);

			

			tweenMove.Play();



			CCommonSoundManager.instance.PlayOneShot (CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);

		}

	}



	public void	Init_Popup ()

	{

		_objMainBoard.transform.localPosition = new Vector3(0.0f, 2000.0f, 0.0f);



		// The localized template gets three arguments as {0}, {1} and {2}: the max, the current
		// count and the max again. With a max of 20 and 20 sent, all three placeholders read 20.
		string strDesc = string.Format (CLocalizeManager.GetLocalizeText ("ID_DontSendHeart_Desc"),SingletonNotCreate<CMainSceneManager>.Instance.m_nMaxSendHeart,

		                                SingletonNotCreate<CMainSceneManager>.Instance.m_nNowSendHeart,

		                                SingletonNotCreate<CMainSceneManager>.Instance.m_nMaxSendHeart);



		CLocalizeManager.LocalizeLabel (m_UITextDesc1, "ID_DontSendHeart_Desc", strDesc);

		CLocalizeManager.LocalizeLabel (m_UITextButtonText, "ID_DontSendHeart_Ok");



		Move_LargeBoard(false);

	}

}
