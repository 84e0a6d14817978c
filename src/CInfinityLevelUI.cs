/*
 * Shows a level marker: a localized level number for normal levels, or a "boss_" sprite such as
 * "boss_3" for boss levels.
 */
using UnityEngine;

public class CInfinityLevelUI : MonoBehaviour
{
	public UGUI_CustomText		m_UITextLevel;
    public PackerSpriteChanger  m_PSCBoss;

	public void Init_Level( int nIndex, bool bBoss )
	{
        if (!bBoss)
        {
            CLocalizeManager.LocalizeLabel(nIndex + string.Empty, m_UITextLevel);
        }
        else
        {
            m_PSCBoss.SetSprite("boss_" + nIndex);
        }
	}
}
