/*
 * Keeps a UI label, scaled to 1.5, pinned to a main-camera target, offset 0.2 right and 0.2 down
 * and converted to UI camera space every frame, and restyles its number from the current skin's
 * font data.
 */
using UnityEngine;

public class CLabelMissionFlyFromHelpBox : MonoBehaviour {
	
	private Transform traMy;					///< 내 트랜스 폼
	
	[HideInInspector]
	public Transform m_traFollow = null;		///< 따라갈 메인 카메라 타겟
	
	public UILabelShadow m_labelNum;			///< 찬스 횟수
	// Use this for initialization
	void Start () {
		traMy = transform;
		traMy.localScale = new Vector3(1.5f, 1.5f, 1.5f);
	}
	
	// Update is called once per frame
	void Update () {
		// Does nothing until a target is assigned; z is forced to 0 before conversion.
		if(m_traFollow != null) 
			traMy.position = Singleton<MyUtil>.Instance.GetPosMainCamToUICam(new Vector3(m_traFollow.position.x + 0.2f, m_traFollow.position.y - 0.2f, 0));
	}

	public void SetChangeLabelSkin()
	{
		// Every style field comes from entry 0 of the font list for the current skin type.
		m_labelNum.color = SingletonNotCreate<CSkinChangeManager>.Instance.listFontData[SingletonNotCreate<CSkinChangeManager>.Instance.nMySkinType][0].baseColor;
		m_labelNum.effectStyle = SingletonNotCreate<CSkinChangeManager>.Instance.listFontData[SingletonNotCreate<CSkinChangeManager>.Instance.nMySkinType][0].effectType;
		m_labelNum.effectColor = SingletonNotCreate<CSkinChangeManager>.Instance.listFontData[SingletonNotCreate<CSkinChangeManager>.Instance.nMySkinType][0].effectColor;
		m_labelNum.distanceX = SingletonNotCreate<CSkinChangeManager>.Instance.listFontData[SingletonNotCreate<CSkinChangeManager>.Instance.nMySkinType][0].distanceX;
		m_labelNum.distanceY = SingletonNotCreate<CSkinChangeManager>.Instance.listFontData[SingletonNotCreate<CSkinChangeManager>.Instance.nMySkinType][0].distanceY;
	}
}
