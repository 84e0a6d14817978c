using UnityEngine;

/// <summary>
/// 사진 모드의 스티커 분류 버튼 줄. 스티커 목록(스크롤)이 열렸는지와 지금 고른 분류를 기억한다.
/// </summary>
public class CSnapShotStickerCategoryControl : MonoBehaviour
{
	public UIButton[]	m_btnCategory;

	public bool			m_bIsScrollOpened = false;
	public int			m_iCurrentCategory = -1;		// -1 은 고른 분류가 없음

	/// <summary>
	/// 분류 버튼을 모두 켜거나 끈다.
	/// </summary>
	public void EnableEveryButton(bool bEnable)
	{
		if (m_btnCategory == null)
			return;
		for (int i = 0; i < m_btnCategory.Length; i++)
		{
			if (m_btnCategory[i] != null)
				m_btnCategory[i].isEnabled = bEnable;
		}
	}

	/// <summary>
	/// 사진을 찍는 동안에는 목록을 닫고 분류 버튼을 막는다.
	/// </summary>
	public void OnShareButton()
	{
		m_bIsScrollOpened = false;
		m_iCurrentCategory = -1;
		EnableEveryButton(false);
	}
}
