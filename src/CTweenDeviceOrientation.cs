using UnityEngine;

/// <summary>
/// 기기 방향에 맞춰 오브젝트를 돌린다 (화면은 세로로 고정된 사진 모드에서 버튼과 글자를 똑바로 세운다).
/// 방향이 바뀌면 짧게 돌아가고, RotationUpdate 는 바로 맞춘다.
/// </summary>
public class CTweenDeviceOrientation : MonoBehaviour
{
	public float m_fDuration = 0.2f;

	void OnEnable()
	{
		COrientationManager.OnDeviceChangeEvent -= OnDeviceChange;
		COrientationManager.OnDeviceChangeEvent += OnDeviceChange;
	}

	void OnDisable()
	{
		COrientationManager.OnDeviceChangeEvent -= OnDeviceChange;
	}

	void OnDestroy()
	{
		COrientationManager.OnDeviceChangeEvent -= OnDeviceChange;
	}

	private void OnDeviceChange(emDeviceOrientation type)
	{
		if (!gameObject.activeInHierarchy)
			return;
		TweenRotation.Begin(gameObject, m_fDuration, COrientationManager.GetRotation());
	}

	/// <summary>
	/// 지금 기기 방향의 회전을 바로 적용한다.
	/// </summary>
	public void RotationUpdate()
	{
		TweenRotation tween = GetComponent<TweenRotation>();
		if (tween != null)
			tween.enabled = false;
		transform.localRotation = COrientationManager.GetRotation();
	}
}
