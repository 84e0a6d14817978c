/*
 * Reveals effect objects one after another when the component starts. It shows four at 0.3-second
 * intervals normally, or three at 0.2-second intervals when m_bCrown is set.
 */
using UnityEngine;
using System.Collections;

public class COpenGraphEffectManager : MonoBehaviour 
{
	public GameObject []m_Effect;
	public bool m_bCrown = false;

	void OnDestroy()
	{
		m_Effect = null;
	}

	// Use this for initialization
	void Start () 
	{
		StartCoroutine (Show_Effect());
	}

	IEnumerator Show_Effect()
	{
		if( m_bCrown == false)
		{
			m_Effect[0].SetActive(true);
			yield return new WaitForSeconds(0.3f);

			m_Effect[1].SetActive(true);
			yield return new WaitForSeconds(0.3f);
			
			m_Effect[2].SetActive(true);
			yield return new WaitForSeconds(0.3f);

			m_Effect[3].SetActive(true);
		}
		else
		{
			m_Effect[0].SetActive(true);
			yield return new WaitForSeconds(0.2f);
			
			m_Effect[1].SetActive(true);
			yield return new WaitForSeconds(0.2f);
			
			m_Effect[2].SetActive(true);
		}
	}

	public void ShowEffect()
	{
		// Hides elements 0 to 2 before replaying the reveal, so m_Effect needs at least three
		// entries, or four without m_bCrown.
		for (int i = 0; i < 3; i++)
		{
			m_Effect[i].SetActive(false);
		}

		StartCoroutine (Show_Effect());
	}
}
