/*
 * Shows the out-of-hearts popup. Init_Popup localizes the title and shop button and slides the
 * board in, hiding the top UI bar if one exists. Buy and Close record a close index of 2 or 0 and
 * slide the board out. The tween's finish callback, bound by name to Destroy_Popup, passes that
 * index to the main scene manager's Destroy_PopupNoMoreLives.
 */
using UnityEngine;
using UnityEngine.UI;

public class CPopupNoMoreHeart : CBasePopup
{
    public UGUI_CustomText m_UITextTitle;
    public UGUI_CustomText m_UITextButton;

	/// <summary>
	/// Tells the scene manager how the popup closed: 2 after Buy, 0 after Close.
	/// </summary>
	int m_nCloseIndex;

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
    public void Click_Buy()
    {
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		m_nCloseIndex = 2;
		Move_LargeBoard(true);
	}
	public void Click_Close()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
		m_nCloseIndex = 0;
		Move_LargeBoard(true);
	}

	private void Destroy_Popup()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupNoMoreLives(m_nCloseIndex);
	}

	/// <summary>
	/// 팝업 초기화
	/// </summary>
	public void Init_Popup()
	{
		// Starts the board at y = 2000, the opening tween's from value, so it isn't seen before it
		// slides in.
		_objMainBoard.transform.localPosition = new Vector3(0.0f, 2000.0f, 0.0f);

		CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_EnoughHeart");
		CLocalizeManager.LocalizeLabel(m_UITextButton, "ID_NOMOREHEART_SHOP");
		Move_LargeBoard(false);
	}

	public void Move_LargeBoard(bool isClose)
	{
		if (!isClose)   //큰배경 나오기
		{
			// Skipped when no top UI manager instance exists.
			if (SingletonNotCreate<CGameUITopManager>.Instance != null)
				SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(false);
			transform.localPosition = Vector3.zero;

			TweenPosition TP = null;

			if (_objMainBoard.GetComponent<TweenPosition>() == null) TP = _objMainBoard.AddComponent<TweenPosition>();
			else TP = _objMainBoard.GetComponent<TweenPosition>();

			TP.ResetToBeginning();
			TP.from = new Vector3(0, 2000, 0);
			TP.to = new Vector3(0, 0, 0);
			TP.duration = 0.5f;
			TP.ignoreTimeScale = false;
			TP.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(0.7f, 1.05f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

			// Opening sets no finish callback of its own, unlike the close branch.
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

			// The board starts at 0, lifts to y = 100 at 0.3 of the half second, then falls to
			// −2000.
			TP.animationCurve = new AnimationCurve(new Keyframe(0f, 1f, 0f, 0f), new Keyframe(0.3f, 1.05f, 0f, 0f), new Keyframe(1f, 0f, 0f, 0f));

			///Callback 함수 설정.
			EventDelegate _onFinished = new EventDelegate();

			_onFinished.Set(gameObject.GetComponent<CPopupNoMoreHeart>(), "Destroy_Popup");

			TP.SetOnFinished(_onFinished);

			TP.Play();
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
		}
	}

	// Use this for initialization
	void Start()
    {

	}
	
	// Update is called once per frame
	void Update()
    {
		
	}
}
