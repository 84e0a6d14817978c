/*
 * A floating damage number. SetRun writes the value, places it at half scale, plays the point
 * animation, and destroys the object 1.75 seconds later.
 */
using UnityEngine;
using System.Collections;

public class CInBlockBossDamage : MonoBehaviour 
{
	public UGUI_CustomText	m_Text;
	public RectTransform 	m_rectTrans;
	Animator 				m_Animator;

	void Awake()
	{
		m_Text = GetComponent<UGUI_CustomText>();
		m_rectTrans = GetComponent<RectTransform>();
		m_Animator = GetComponent<Animator>();
	}
	
	public void SetRun(int val, Vector3 pos)
	{
		m_Text.mText = val.ToString();
		m_rectTrans.position = pos;
		
		m_rectTrans.position = pos;
		m_rectTrans.localScale = new Vector3(0.5f, 0.5f, 1.0f);
		
		m_rectTrans.rotation = Quaternion.LookRotation(Vector3.zero);
		
		m_Animator.Play("InBlockPointRun");
		
		StartCoroutine(CorDestroy());
	}
	
	IEnumerator CorDestroy()
	{
		yield return new WaitForSeconds(1.75f);
		
		Destroy(gameObject);
	}
}
