/*
 * Loads the mana arrow skeleton data from Resources each time the object is enabled, assigns it to
 * the spine animation and resets it, then clears both references on disable.
 */
using UnityEngine;

public class CTutorialAniDown : MonoBehaviour
{
	public SkeletonAnimation	m_objManaDownAni;
	private SkeletonDataAsset	m_objManaDownAniAsset;
	
	private void OnEnable()
	{
		m_objManaDownAniAsset = Resources.Load("SpineData/game_mana_arrow/SkeletonData_Mana_arrow", typeof(SkeletonDataAsset)) as SkeletonDataAsset;
		m_objManaDownAni.skeletonDataAsset = m_objManaDownAniAsset;
		m_objManaDownAni.Reset();
	}
	
	private void OnDisable()
	{
		m_objManaDownAni.skeletonDataAsset = null;
		if (m_objManaDownAniAsset)
		{
			m_objManaDownAniAsset = null;
		}
	}
}
