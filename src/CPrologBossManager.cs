using UnityEngine;

/// <summary>
/// Shows the intro boss and plays the given animation on it.
/// </summary>
public class CPrologBossManager : MonoBehaviour 
{
    public GameObject m_Boss;
    

    public void Show_Boss(Map_Define.emSpineMapAnimalAniType mType)
    {
        // Activated first so that its Spine component is running when the animation is set.
        m_Boss.SetActive(true);
        m_Boss.GetComponent<CSpinePrologBossManager>().Show_AnimalAni(mType);
    }


	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
