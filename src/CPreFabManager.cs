using UnityEngine;

/// <summary>
/// Scene-placed registry of prefab references, filled through the inspector.
/// </summary>
public class CPreFabManager : SingletonNotCreate<CPreFabManager> {
    public Transform preTraBossSkillStorm;
	public Transform	m_preBubbleEffect;

    public GameObject	preBlock;

	public Transform	preFx6Boom;

	public Transform	m_preBoom;
	public Transform	preTraWaterTop;
	public Transform	preTraWater;
	public Transform	preTraStatue;
	public Transform	preBlockMaker;
	public Transform	preHoneyBlock;
	
	public Transform	m_traTileTempC;
	public Transform	m_traTile;

	public Transform 	preDOil;			// 도넛 모양 기름.
	public Transform	preFlyItme;			// 날아다니는 아이템.
	public Transform	preRainBow;			// 무지개 방귀.
	public Transform	preCountBoom;		// 카운트 폭탄.
	public Transform 	preOil;  			// 기름 방울.
	public GameObject 	preLayer1;
	public GameObject 	preLayer2;
	public GameObject 	preLock;			// 잠금 페널티bt 이미지.
	/// <summary>
	/// preFactory and preOilFactory carry the same comment but are separate references.
	/// </summary>
	public Transform 	preFactory;			// 낙타 공장.
	public Transform 	preOilFactory;		// 낙타 공장.
    public Transform 	preFxLine;
    public Transform 	preFXBoom;
    public Transform preBear;            // 곰.

	public Transform	m_preLabelPoint;	// Label Point
    public Transform m_preBossDamageBlock;
}
