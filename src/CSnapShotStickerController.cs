using UnityEngine;

/// <summary>
/// 사진 위에 붙인 스티커 하나. 분류와 번호로 그림을 정하고, 편집 중에는 편집 틀을 보여준다.
/// </summary>
public class CSnapShotStickerController : MonoBehaviour
{
	public UISprite		m_sprSticker;
	public GameObject	m_objEditFrame;					// 편집 중에 보이는 틀과 버튼들

	[HideInInspector]
	public bool			_bIsSelected = false;

	private int			_nCategory = -1;
	private int			_nIndex = -1;

	/// <summary>
	/// 스티커의 그리기 순서. 나중에 붙인 스티커가 위로 온다.
	/// </summary>
	public int Depth
	{
		get { return m_sprSticker != null ? m_sprSticker.depth : 0; }
		set
		{
			if (m_sprSticker != null)
				m_sprSticker.depth = value;
		}
	}

	void Awake()
	{
		if (m_sprSticker == null)
			m_sprSticker = GetComponentInChildren<UISprite>();
	}

	public void Init(int category, int index)
	{
		_nCategory = category;
		_nIndex = index;
		if (m_sprSticker != null && CSnapShotSceneManager.Instance != null)
		{
			m_sprSticker.spriteName = CSnapShotSceneManager.Instance.GetStickerName(_nCategory, _nIndex);
		}
		ConfirmEditing();
	}

	public void StartEditing()
	{
		_bIsSelected = true;
		if (m_objEditFrame != null)
			m_objEditFrame.SetActive(true);
	}

	public void ConfirmEditing()
	{
		_bIsSelected = false;
		if (m_objEditFrame != null)
			m_objEditFrame.SetActive(false);
	}
}
