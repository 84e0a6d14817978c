/*
 * Activates the assigned boss object and has its CSpineBossManager play the given animation type.
 */
using UnityEngine;

public class CPopupBossControl : MonoBehaviour
{
	public GameObject m_Boss;

	public CPopupBossControl()
	{
	}

	public void Show_Boss(Map_Define.emSpineMapAnimalAniType mType)
	{
		this.m_Boss.SetActive(true);
		this.m_Boss.GetComponent<CSpineBossManager>().Show_AnimalAni(mType);
	}
}
