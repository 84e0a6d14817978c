using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 현지화 텍스트 라벨 (Unity UI Text).
/// Keeps the localize key it shows (mKeyName), its text, size, letter spacing, colors and the auto-size
/// range; the fonts of the current language are set with SetFont. mTextOriginal is the text itself
/// (the face gradient is set through it).
/// </summary>
public class UGUI_CustomText : Text
{
	public string mKeyName = string.Empty;

	// 원본 텍스트 (자기 자신)
	public UGUI_CustomText mTextOriginal
	{
		get { return this; }
	}

	// 글자 면 그라데이션 (위 왼쪽, 위 오른쪽, 아래 왼쪽, 아래 오른쪽)
	public TMPro.VertexGradient colorGradient;

	// 현재 언어의 일반/굵은 폰트
	public TMPro.TextMeshProFont m_Font;

	public float m_AutoSizeOption_Min = 10f;
	public float m_AutoSizeOption_Max = 100f;
	public float m_TextAreaWidth = 0f;

	private float m_fSpacingChar = 0f;
	private Color32 m_OutlineColor = new Color32(0, 0, 0, 255);
	private Color32 m_ShadowColor = new Color32(0, 0, 0, 128);

	public string mText
	{
		get { return text; }
		set { text = value ?? string.Empty; }
	}

	public float mFontSize
	{
		get { return fontSize; }
		set
		{
			int nSize = Mathf.RoundToInt(value);
			if (m_AutoSizeOption_Max > 0 && nSize > m_AutoSizeOption_Max)
				nSize = Mathf.RoundToInt(m_AutoSizeOption_Max);
			if (nSize < m_AutoSizeOption_Min)
				nSize = Mathf.RoundToInt(m_AutoSizeOption_Min);
			fontSize = nSize;
		}
	}

	// 자간
	public float mSpacingChar
	{
		get { return m_fSpacingChar; }
		set { m_fSpacingChar = value; }
	}

	public Color32 mOriginColor
	{
		get { return color; }
		set { color = value; }
	}

	public Color32 mOutlineColor
	{
		get { return m_OutlineColor; }
		set { m_OutlineColor = value; }
	}

	public Color32 mShadowColor
	{
		get { return m_ShadowColor; }
		set { m_ShadowColor = value; }
	}

	public void SetFont(TMPro.TextMeshProFont font, TMPro.TextMeshProFont fontB)
	{
		m_Font = font;
	}
}
