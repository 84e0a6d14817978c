/*
 * Shows a fixed purchase-cancellation and refund notice in a popup that drops in from above and
 * leaves downward. Init_Popup fills the description and button labels and starts the slide-in.
 * Click_CloseButton starts the slide-out, and that tween's finish callback, Destroy_Popup, asks
 * the scene manager to remove the popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

#region Enum


#endregion

public class CPopupShopDesc : CBasePopup
{
#region Public Data

	public UGUI_CustomText m_UITextDescription;
	public UGUI_CustomText m_UITextButtonText;
#endregion


#region CBasePopup 상속 함수
    public override void OnInit()
	{
    }

	public override void OnRenewal()
	{
	}
	
	public override void Callback_ClosePopup()
	{
		// 아무것도 없음
	}
			
	public override void OnScreenChange(emOrientation type)
	{
	}
#endregion

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void Click_CloseButton()
	{
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
        
        // The popup is removed only when the slide-out tween finishes, not at the moment of the
        // click.
        Move_LargeBoard(true);
	}

	private void Destroy_Popup()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupShopDesc();
	}
	
	/// <summary>
	/// Slides the board in (false) or out (true), reusing one TweenPosition on the board and adding
	/// it only the first time.
	/// </summary>
	public void Move_LargeBoard(bool isClose)
	{
		if (isClose == false)
		{
			transform.localPosition = Vector3.zero;

			TweenPosition act = null;
			if (_objMainBoard.GetComponent<TweenPosition>() == null)
			{
				act = _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				act = _objMainBoard.GetComponent<TweenPosition>();
			}
			
			act.ResetToBeginning();
			act.from = new Vector3(0.0f, 2000.0f, 0.0f);
			act.to = new Vector3(0.0f, 0.0f, 0.0f);
			act.duration = 0.5f;
			act.ignoreTimeScale = false;
			// Moves from y 2000 to y 0. The curve's 1.05 peak at 70% carries y to 2000 − 2100 =
			// −100, a small overshoot below center, before it settles at 0.
			act.animationCurve = new AnimationCurve(
				new Keyframe(0f, 0f, 0f, 0f),
				new Keyframe(0.7f, 1.05f, 0f, 0f),
				new Keyframe(1f, 1f, 0f, 0f));
			act.Play();	
		}
		else
		{
			TweenPosition act = null;
			if (_objMainBoard.GetComponent<TweenPosition>() == null)
			{
				act = _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				act = _objMainBoard.GetComponent<TweenPosition>();
			}
			
			act.ResetToBeginning();
			act.from = new Vector3(0.0f, -2000.0f, 0.0f);
			act.to = new Vector3(0.0f, 0.0f, 0.0f);
			act.duration = 0.5f;
			act.ignoreTimeScale = false;
			// With from y −2000 and to y 0, the curve starts at 1 (y 0), peaks at 1.05 (y about
			// +100) at 30%, and ends at 0, leaving the board at y −2000 below the screen.
			act.animationCurve = new AnimationCurve(
				new Keyframe(0f, 1f, 0f, 0f),
				new Keyframe(0.3f, 1.05f, 0f, 0f),
				new Keyframe(1f, 0f, 0f, 0f));

			// Destroy_Popup is bound by name, so its name must stay in step with this string.
			EventDelegate Ed = new EventDelegate();
			Ed.Set(gameObject.GetComponent<CPopupShopDesc>(), "Destroy_Popup");
			act.SetOnFinished(Ed);
			act.Play();	

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
		}
	}

	public void Init_Popup()
	{
		// Matches the open tween's start position, so the board sits off-screen above before it
		// animates down.
		_objMainBoard.transform.localPosition = new Vector3(0.0f, 2000.0f, 0.0f);

		// The whole notice is passed to the localizer as one string, with '\n' characters placed
		// between some of its sentences.
		CLocalizeManager.LocalizeLabel("청약철회는 구매일로부터 7일 이내 가능합니다." + '\n' + "(단, 사용했을 경우 청약철회 불가)" + '\n' + "고객센터 1500-0000 또는 1:1문의를 통해 접수하실 수 있으며, 접수일로부터 3영업일 이내 결제취소 또는 현금환불 해드립니다." + "구매즉시 효과가 적용되는 상품 및 구매 시 지급되는 부가상품을 사용한 경우, 선물하거나 선물 받은 상품은 청약철회가 제한됩니다." + '\n' + 
                "미성년자가 법정대리인의 동의 없이 결제한 경우 미성년자 본인 또는 법정대리인은 결제를 취소할 수 있습니다. 단, 결제가 진행된 휴대폰 또는 신용카드 등 결제수단의 명의자가 성년인 경우에는 취소가 제한됩니다.", m_UITextDescription);
		CLocalizeManager.LocalizeLabel("확인", m_UITextButtonText);

        Move_LargeBoard(false);
	}
}
