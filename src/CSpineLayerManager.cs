/*
 * At Start, sets the sorting layer and order of the Renderer beside the SkeletonRenderer on
 * m_SpineObj, choosing them by treating n_SpineIndex as a Map_Define.emSpineType. The loading type
 * goes on the "Loading" layer. The two map boss types go on "Character" at order 1, and every
 * other listed type goes on "Character" at order 0, so bosses draw in front of the rest of that
 * layer. An index that matches no case leaves the renderer as it was.
 */
using UnityEngine;

public class CSpineLayerManager : MonoBehaviour
{
	/// <summary>
	/// Pairs a sorting layer name with an order within that layer.
	/// </summary>
	public struct StSoringLayerData
    {
        public string m_strLayerName;
        public int m_nOrder;
    };	
	
	/// <summary>
	/// Must be assigned before Start runs and must carry a SkeletonRenderer whose GameObject has a
	/// Renderer, since every case dereferences both.
	/// </summary>
	public GameObject m_SpineObj;
	/// <summary>
	/// Cast directly to the enum, so its value must equal one of the emSpineType constants to have
	/// any effect.
	/// </summary>
	public int n_SpineIndex = 0;
	
	Map_Define.emSpineType m_SpineType;
	
	
	/// <summary>
	/// Layer names written to Renderer.sortingLayerName; they refer to sorting layers defined in
	/// the project settings.
	/// </summary>
	string strSL_Character 	= "Character";
	string strSL_Loading 	= "Loading";
	
	void OnDestroy()
	{
		m_SpineObj = null;
	}
    // Use this for initialization
    void Start()
    {
		// The cast does no range check; values outside the enum fall through the switch without a
		// match.
		m_SpineType = (Map_Define.emSpineType)n_SpineIndex;
		switch(m_SpineType)
		{
		case Map_Define.emSpineType.emSpineType_Loading :
			// Only the loading animation uses the Loading layer.
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingLayerName = strSL_Loading;
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingOrder = 0;
			break;
		case Map_Define.emSpineType.emSpineType_ResultSuccess :
			// Result screens, title characters and the map objects below share the Character layer
			// at order 0.
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingLayerName = strSL_Character;
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingOrder = 0;
			break;
		case Map_Define.emSpineType.emSpineType_ResultFalied :
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingLayerName = strSL_Character;
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingOrder = 0;
			break;
		case Map_Define.emSpineType.emSpineType_TitleBluebird :
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingLayerName = strSL_Character;
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingOrder = 0;
			break;
		case Map_Define.emSpineType.emSpineType_TitleElephant :
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingLayerName = strSL_Character;
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingOrder = 0;
			break;
		case Map_Define.emSpineType.emSpineType_TitleFox :
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingLayerName = strSL_Character;
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingOrder = 0;
			break;
		case Map_Define.emSpineType.emSpineType_TitleBear :
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingLayerName = strSL_Character;
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingOrder = 0;
			break;
		case Map_Define.emSpineType.emSpineType_TitlePenguin :
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingLayerName = strSL_Character;
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingOrder = 0;
			break;
		case Map_Define.emSpineType.emSpineType_TitlePig :
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingLayerName = strSL_Character;
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingOrder = 0;
			break;
		case Map_Define.emSpineType.emSpineType_TitleRabbit :
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingLayerName = strSL_Character;
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingOrder = 0;
			break;
		case Map_Define.emSpineType.emSpineType_TitleUnicorn :
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingLayerName = strSL_Character;
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingOrder = 0;
			break;
		case Map_Define.emSpineType.emSpineType_MapCharacter :
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingLayerName = strSL_Character;
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingOrder = 0;
			break;
		case Map_Define.emSpineType.emSpineType_MapBoss :
			// Both boss types use order 1 so they sort in front of order-0 objects on the
			// Character layer.
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingLayerName = strSL_Character;
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingOrder = 1;
			break;
		case Map_Define.emSpineType.emSpineType_MapBoss_2 :
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingLayerName = strSL_Character;
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingOrder = 1;
			break;
		case Map_Define.emSpineType.emSpineType_MapEffectObject :
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingLayerName = strSL_Character;
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingOrder = 0;
			break;
		case Map_Define.emSpineType.emSpineType_GameCat :
			// A new spine type needs its own case here; any type without one keeps the renderer's
			// existing layer and order.
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingLayerName = strSL_Character;
			m_SpineObj.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingOrder = 0;
			break;
		}
    }
}
