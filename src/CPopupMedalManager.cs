using UnityEngine;

/// <summary>
/// 훈장 받을 때 띄우는 팝업.
/// </summary>
public class CPopupMedalManager : CBasePopup
{
	[SerializeField]
	private GameObject _objMenu1;		// 첫번째 메뉴
	[SerializeField]
	private GameObject _objMenu2;		// 두번째 메뉴
	[SerializeField]
	private UILabelShadow _labelshadowTitle;
	[SerializeField]
	private UILabel _labelDesc;
	[SerializeField]
	private UILabel _labelConfirmButton;

	/// <summary>
	/// Unity calls Start, which runs the base start-up logic.
	/// </summary>
	void Start()
	{
		base.OnStart();
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
	}

	public override void OnEnter()
	{
		base.OnEnter();
	}

	/// <summary>
	/// Init.
	/// </summary>
	public override void OnInit()
	{
	}

	/// <summary>
	/// Renewal.
	/// </summary>
	public override void OnRenewal()
	{
	}

	/// <summary>
	/// Confirm버튼 클릭.
	/// </summary>
	public void OnConfirmClick()
	{
	}

	/// <summary>
	/// Close버튼 클릭.
	/// </summary>
	public override void OnCloseClick()
	{
		base.OnCloseClick();
	}

	/// <summary>
	/// 콜백 함수 팝업 종료시 무조건 호출.
	/// </summary>
	public override void Callback_ClosePopup()
	{
	}

	/// <summary>
	/// 화면 전환시 호출.
	/// </summary>
	public override void OnScreenChange(emOrientation type)
	{
	}
}
