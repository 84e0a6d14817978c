using UnityEngine;

/// <summary>
/// UI2DSprite(또는 SpriteRenderer)의 스프라이트를 frames 순서대로 바꿔 주는 프레임 애니메이션.
/// NGUI 의 UI2DSpriteAnimation 과 같지만, 자동으로 돌지 않고 Play 를 불러야 시작한다.
/// loop 가 아니면 마지막 프레임에서 멈춘다.
/// </summary>
public class UI2DSpriteAnimationEx : MonoBehaviour
{
	public int framerate = 20;
	public bool ignoreTimeScale = true;
	public bool loop = false;
	public Sprite[] frames;

	private UI2DSprite m_NguiSprite;
	private SpriteRenderer m_UnitySprite;
	private int m_nIndex = 0;
	private float m_fUpdate = 0f;
	private bool m_bPlaying = false;

	/// <summary>
	/// 첫 프레임부터 다시 재생한다.
	/// </summary>
	public void Play()
	{
		if (frames == null || frames.Length == 0)
			return;

		if (m_NguiSprite == null) m_NguiSprite = GetComponent<UI2DSprite>();
		if (m_UnitySprite == null) m_UnitySprite = GetComponent<SpriteRenderer>();

		m_nIndex = 0;
		m_fUpdate = 0f;
		m_bPlaying = true;
		UpdateSprite();
	}

	void Update()
	{
		if (!m_bPlaying || frames == null || frames.Length == 0 || framerate == 0)
			return;

		m_fUpdate += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float fFrameTime = 1f / Mathf.Abs(framerate);

		// 밀린 프레임은 한 번에 넘긴다.
		while (m_bPlaying && m_fUpdate >= fFrameTime)
		{
			m_fUpdate -= fFrameTime;
			int nNext = m_nIndex + (framerate > 0 ? 1 : -1);

			if (nNext >= frames.Length || nNext < 0)
			{
				if (!loop)
				{
					m_bPlaying = false;
					break;
				}
				nNext = (nNext < 0) ? frames.Length - 1 : 0;
			}
			m_nIndex = nNext;
			UpdateSprite();
		}
	}

	private void UpdateSprite()
	{
		Sprite sprite = frames[m_nIndex];
		if (m_NguiSprite != null) m_NguiSprite.sprite2D = sprite;
		else if (m_UnitySprite != null) m_UnitySprite.sprite = sprite;
	}
}
