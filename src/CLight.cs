using UnityEngine;

/// <summary>
/// 새 블럭 묶음이 떨어질 자리를 비추는 불빛. 새 블럭이 만들어지면 켜지고, 블럭을 떨어뜨리면 숨는다.
/// </summary>
public class CLight : MonoBehaviour
{
	public Transform		myTrans = null;
	public SpriteRenderer	m_srLight;
	public bool				isShow = false;

	void Awake()
	{
		if (myTrans == null)
			myTrans = transform;
		if (m_srLight == null)
			m_srLight = GetComponentInChildren<SpriteRenderer>();
	}

	/// <summary>
	/// 생성 블럭 불빛 설정: 불빛을 켜고 새 블럭 위치로 옮긴다.
	/// </summary>
	public void ShowLight()
	{
		isShow = true;
		if (m_srLight != null)
			m_srLight.enabled = true;
		SetPos();
	}

	/// <summary>
	/// 불빛을 새 블럭 묶음의 가운데 열로 옮긴다. 새 블럭이 없으면 그대로 둔다.
	/// </summary>
	public void SetPos()
	{
		if (myTrans == null)
			myTrans = transform;
		if (SingletonNotCreate<CGameManager>.Instance == null)
			return;
		var list = SingletonNotCreate<CGameManager>.Instance.ListNewBlock;
		if (list == null || list.Count == 0)
			return;

		float fSumX = 0f;
		int nCount = 0;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] == null || list[i].myTrans == null)
				continue;
			fSumX += list[i].myTrans.position.x;
			nCount++;
		}
		if (nCount == 0)
			return;

		// 블럭 위치는 칸의 왼쪽 위라서 반 칸을 더해 가운데에 맞춘다.
		float fX = fSumX / nCount + Singleton<MyGameInfo>.Instance.moveHalfSize;
		myTrans.position = new Vector3(fX, myTrans.position.y, myTrans.position.z);
	}

	/// <summary>
	/// 블럭을 떨어뜨리면 불빛을 숨긴다.
	/// </summary>
	public void DropBlockHide()
	{
		isShow = false;
		if (m_srLight != null)
			m_srLight.enabled = false;
	}
}
