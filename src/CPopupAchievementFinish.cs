/*
 * Shows a popup announcing a finished achievement. Init_Popup parks the main board above the
 * screen, fills the title, description and button labels, and slides the board in. Both buttons
 * play a sound and slide the board out; they differ only in the flag they record. When the closing
 * slide ends it calls Destroy_Popup, which hands that flag and the flag stored by Init_Popup to
 * the main scene manager, so Init_Popup must run before either button is used.
 */
using UnityEngine;

public class CPopupAchievementFinish : CBasePopup
{
	public UGUI_CustomText m_UITextTitle;
	public UGUI_CustomText m_UITextDesc;
	public UGUI_CustomText m_UITextButtonText;
	
	/// <summary>
	/// Set only in Init_Popup and passed through unchanged when the popup is destroyed.
	/// </summary>
	private bool m_bShowReadyPopup;
	
	/// <summary>
	/// True after the OK button, false after Close; it is read once, when the closing slide
	/// finishes.
	/// </summary>
	private bool _bGoAchievementPopup;
	
	public override void OnInit() {}
	public override void OnRenewal() {}
	public override void Callback_ClosePopup() {}
	
	public override void OnScreenChange( emOrientation type )
	{
		
	}


	void OnDestroy()
	{
		m_UITextTitle = null;
		m_UITextDesc = null;
		m_UITextButtonText = null;
	}

	
	// @brief : Close 버튼
	public void Click_CloseButton()
	{
		_bGoAchievementPopup = false;
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
		Move_LargeBoard(true);
	}
	
	// @brief : 달성보상수령 버튼
	public void Click_OkButton()
	{
		_bGoAchievementPopup = true;
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		Move_LargeBoard(true);
	}
	
	/// <summary>
	/// Reached only through the closing tween's finished callback, which names this method as a
	/// string, so renaming it breaks the close.
	/// </summary>
	private void Destroy_Popup()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupAchievementFinish(_bGoAchievementPopup, m_bShowReadyPopup);
	}
	
	// @brief : 팝업열리는 모션
	public void Move_LargeBoard(bool isClose)
	{
		

		// @brief : 버튼 보여지기
		if (!isClose)
		{
			this.transform.localPosition = Vector3.zero;

			TweenPosition tweenMove = null;
			if (_objMainBoard.GetComponent<TweenPosition>() == null)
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
			// The curve peaks at 1.05 at 70% of the time, so y = 2000 × (1 − 1.05) = −100 and the
			// board dips below centre before settling at 0.
			tweenMove.animationCurve = new AnimationCurve( new Keyframe( 0, 0, 0, 0 ), new Keyframe( 0.7f, 1.05f, 0, 0 ), new Keyframe( 1, 1, 0, 0 ) );
			tweenMove.Play();
		}
		else
		{
			TweenPosition tweenMove = null;
			if (_objMainBoard.GetComponent<TweenPosition>() == null)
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
			// With the curve running from 1 to 0, the board starts at the centre, bumps up to y =
			// 100 at 30% (−2000 × −0.05) and ends at y = −2000, below the screen.
			tweenMove.animationCurve = new AnimationCurve( new Keyframe( 0, 1, 0, 0 ), new Keyframe( 0.3f, 1.05f, 0, 0 ), new Keyframe( 1, 0, 0, 0 ) );
			EventDelegate MoveHighAding = new EventDelegate(this.gameObject.GetComponent<CPopupAchievementFinish>(), "Destroy_Popup");
			tweenMove.SetOnFinished(MoveHighAding);
			tweenMove.Play();

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
		}
	}
	
	public void Init_Popup(bool bShowReadyPopup)
	{
		// @brief : 보드 숨김
		m_bShowReadyPopup = bShowReadyPopup;
		
		// Matches the opening slide's start point, so the board stays out of view until the slide
		// begins.
		_objMainBoard.transform.localPosition = new Vector3(0.0f, 2000.0f, 0.0f);

		CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_AchievementFinish_Title" );
		// The description comes from text held by the file manager, not from a localisation key
		// like the other two labels.
		CLocalizeManager.LocalizeLabel( (SingletonNotCreate<CFileManger>.Instance.m_StrResultAchievementDesc) , m_UITextDesc);
		CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_AchievementFinish_Button" );
		
		// @brief : 팝업모션
		Move_LargeBoard(false);
	}


}
