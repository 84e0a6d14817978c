using UnityEngine;

/// <summary>
/// 그림자(또는 외곽선)가 붙는 라벨.
/// 글자, 폰트, 크기, 자간, 색은 UILabel 그대로 쓰고, 효과는 이 라벨이 따로 가진다.
/// effectStyle 이 None 이 아니면 본문 뒤에 effectColor 색의 복사본을 (distanceX, distanceY) 만큼
/// 떨어뜨려 그린다 (Outline 은 네 방향 모두). 스킨(CSkinChangeManager)이 테마마다 값을 바꾼다.
/// </summary>
public class UILabelShadow : UILabel
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
	}

	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] float mDistanceX = 1f;
	[SerializeField] float mDistanceY = 1f;

	/// <summary>
	/// 효과 종류. None 이면 복사본을 그리지 않는다.
	/// </summary>
	public Effect effectStyle
	{
		get { return mEffectStyle; }
		set { mEffectStyle = value; }
	}

	/// <summary>
	/// 복사본의 가로 거리(픽셀).
	/// </summary>
	public float distanceX
	{
		get { return mDistanceX; }
		set { mDistanceX = value; }
	}

	/// <summary>
	/// 복사본의 세로 거리(픽셀).
	/// </summary>
	public float distanceY
	{
		get { return mDistanceY; }
		set { mDistanceY = value; }
	}
}
