/*
 * Shows one of four boss objects chosen by index and passes the index and animation type to its
 * CSpineMiddlebossManager. Only indices 1, 3, 5 and 7 are mapped; any other index does nothing.
 */
using UnityEngine;

public class CPopupMiddleBossControl : MonoBehaviour {

	public GameObject m_FrogBoss;
	public GameObject m_PierrotBoss;
	public GameObject m_MudBoss;
	public GameObject m_FlowerBoss;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	}

	public void Show_Boss(int nBossIndex, Map_Define.emSpineMapAnimalAniType mType)
	{
		// 1 is frog, 3 pierrot, 5 mud, 7 flower. Nothing hides a boss shown earlier.
		if (1 == nBossIndex)
		{
			m_FrogBoss.SetActive(true);
			m_FrogBoss.GetComponent<CSpineMiddlebossManager> ().Show_AnimalAni (nBossIndex,mType);
		}
		else if (3 == nBossIndex)
		{
			m_PierrotBoss.SetActive(true);
			m_PierrotBoss.GetComponent<CSpineMiddlebossManager> ().Show_AnimalAni (nBossIndex,mType);
		}
		else if (5 == nBossIndex)
		{
			m_MudBoss.SetActive(true);
			m_MudBoss.GetComponent<CSpineMiddlebossManager> ().Show_AnimalAni (nBossIndex,mType);
		}
		else if (7 == nBossIndex)
		{
			m_FlowerBoss.SetActive(true);
			m_FlowerBoss.GetComponent<CSpineMiddlebossManager> ().Show_AnimalAni (nBossIndex,mType);
		}
	}
}
