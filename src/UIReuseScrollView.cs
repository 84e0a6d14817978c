using UnityEngine;

/// <summary>
/// UIReuseGrid 를 담는 스크롤 판. 마우스 휠 속도와 처음 위치로 돌리기를 맡는다.
/// </summary>
public class UIReuseScrollView : MonoBehaviour
{
	public float	scrollWheelFactor = 0.25f;

	private Vector3	_vecStartPos;
	private bool	_bInit = false;

	void Awake()
	{
		Init();
	}

	private void Init()
	{
		if (_bInit)
			return;
		_vecStartPos = transform.localPosition;
		_bInit = true;
	}

	/// <summary>
	/// 내용이 바뀐 뒤 목록을 맨 처음 위치로 돌린다.
	/// </summary>
	public void ResetPosition()
	{
		Init();
		transform.localPosition = _vecStartPos;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
			panel.clipOffset = Vector2.zero;
	}
}
