/*
 * Once the game manager reports it is created, sets this widget's sprite to the mission icon for
 * slot index, and does so again on every enable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CUIMissionInfo : MonoBehaviour
{
	public				UI2DSprite						m_spr2DNImg;
	public				int								index;
	
	void OnEnable ()
	{
		StartCoroutine (CorSetImg());
	}
	
	IEnumerator CorSetImg()
	{
		m_spr2DNImg = GetComponent<UI2DSprite>();
		
		while( !SingletonNotCreate<CGameManager>.Instance.isCreated )
		{
			yield return 0;
		}
		
		if( SingletonNotCreate<CGameManager>.Instance.missonTypes != null && SingletonNotCreate<CGameManager>.Instance.missonTypes.Length > 0 )
		{
			// The mission type's enum value indexes sprMission directly. MakePixelPerfect then
			// sizes the widget to that sprite.
			m_spr2DNImg.sprite2D = SingletonNotCreate<CImgManager>.Instance.sprMission[(int)SingletonNotCreate<CGameManager>.Instance.missonTypes[index]];
			m_spr2DNImg.MakePixelPerfect();
		}
		yield return 0;
	}
}
