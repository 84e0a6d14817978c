/*
 * Shows a two-label notice popup that slides in when Init_Popup runs and slides out on its close
 * or OK button. When the closing tween finishes, its callback calls Destroy_Popup by name and
 * CMainSceneManager removes the popup.
 */
using UnityEngine;

public class CPopupInfinityClose : CBasePopup
{
	public UGUI_CustomText m_UITextDescription;

	public UGUI_CustomText m_UITextButtonText;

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

	private void OnDestroy()
	{
		this.m_UITextDescription = null;
		this.m_UITextButtonText = null;
	}

	/// <summary>
	/// Does the same as Click_OkButton, so either button wired in the scene closes the popup.
	/// </summary>
	public void Click_CloseButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
		this.Move_LargeBoard(true);
	}

	public void Click_OkButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
		this.Move_LargeBoard(true);
	}

	/// <summary>
	/// Reached only through the tween's name-based callback, so its name must stay unchanged.
	/// </summary>
	private void Destroy_Popup()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupInfinityClose();
	}

	/// <summary>
	/// false centers the popup root and slides the board down from y 2000 to 0; true slides it to y
	/// -2000 and only then destroys the popup.
	/// </summary>
	public void Move_LargeBoard(bool isClose)
	{
		if (!isClose)
		{
			base.transform.localPosition = Vector3.zero;
			TweenPosition tweenPosition = null;
			// Reuses an existing TweenPosition so opening and closing share one component.
			if (this._objMainBoard.GetComponent<TweenPosition>() == null)
			{
				tweenPosition = this._objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tweenPosition = this._objMainBoard.GetComponent<TweenPosition>();
			}
			tweenPosition.ResetToBeginning();
			tweenPosition.from = new Vector3(0f, 2000f, 0f);
			tweenPosition.to = new Vector3(0f, 0f, 0f);
			tweenPosition.duration = 0.5f;
			tweenPosition.ignoreTimeScale = false;
			tweenPosition.animationCurve = new AnimationCurve(new Keyframe[]
			{
				new Keyframe(0f, 0f, 0f, 0f),
				new Keyframe(0.7f, 1.05f, 0f, 0f),
				new Keyframe(1f, 1f, 0f, 0f)
			});
			tweenPosition.Play();
		}
		else
		{
			TweenPosition tweenPosition2 = null;
			if (this._objMainBoard.GetComponent<TweenPosition>() == null)
			{
				tweenPosition2 = this._objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tweenPosition2 = this._objMainBoard.GetComponent<TweenPosition>();
			}
			tweenPosition2.ResetToBeginning();
			tweenPosition2.from = new Vector3(0f, -2000f, 0f);
			tweenPosition2.to = new Vector3(0f, 0f, 0f);
			tweenPosition2.duration = 0.5f;
			tweenPosition2.ignoreTimeScale = false;
			tweenPosition2.animationCurve = new AnimationCurve(new Keyframe[]
			{
				new Keyframe(0f, 1f, 0f, 0f),
				new Keyframe(0.3f, 1.05f, 0f, 0f),
				new Keyframe(1f, 0f, 0f, 0f)
			});
			EventDelegate eventDelegate = new EventDelegate();
			// Destroy_Popup is looked up by name on this component when the tween finishes.
			eventDelegate.Set(base.gameObject.GetComponent<CPopupInfinityClose>(), "Destroy_Popup");
			tweenPosition2.SetOnFinished(eventDelegate);
			tweenPosition2.Play();
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
		}
	}

	public void Init_Popup()
	{
		// Starts the board at the tween's from height so it does not show at rest before the
		// slide-in.
		this._objMainBoard.transform.localPosition = new Vector3(0f, 2000f, 0f);
		CLocalizeManager.LocalizeLabel(this.m_UITextDescription, "ID_PopupInfinityClose_Desc");
		CLocalizeManager.LocalizeLabel(this.m_UITextButtonText, "ID_PopupInfinityClose_Ok");
		this.Move_LargeBoard(false);
	}
}
