using UnityEngine;

/// <summary>
/// 버튼 글자 하나의 색 묶음: finds the label under a transform and sets its face gradient,
/// outline and shadow colors together (enabled / disabled button).
/// </summary>
public class FontProperty
{
	private UGUI_CustomText m_CustomText;

	public UGUI_CustomText CustomText
	{
		get { return m_CustomText; }
	}

	public FontProperty(Transform trans)
	{
		if (trans != null)
		{
			m_CustomText = trans.GetComponent<UGUI_CustomText>();
			if (m_CustomText == null)
				m_CustomText = trans.GetComponentInChildren<UGUI_CustomText>();
		}
	}

	public void SetColor(TMPro.VertexGradient gradient, Color32 outline, Color32 shadow)
	{
		if (m_CustomText == null)
			return;

		m_CustomText.colorGradient = gradient;
		m_CustomText.mOutlineColor = outline;
		m_CustomText.mShadowColor = shadow;
	}
}
