using UnityEngine;

/// <summary>
/// Builds one pool per prefab that is set in the inspector. A prefab left unset gets no pool, so
/// that type cannot be spawned or returned.
/// </summary>
public class ObjectPoolsInitializers : MonoBehaviour
{
	[HideInInspector]
	public static	ObjectPoolsInitializers								Instance;
	
	public Transform														traLayerPool;
	
	private int nStarPoolSize					= 8;
	private int nStarMissionPoolSize			= 5;
	private int nMiniBlockPoolSize				= 8;
	private int nMiniBlockEffectPoolSize		= 8;
	private int nFinishScoreStarPoolSize		= 5;
	private int nStarMissionFruitSize			= 5;
	private int nManaChargeEffectSize			= 5;
	private int nCFragemntPoolSize				= 1;
	private int nFragmentChildPoolSize			= 10;
	private int nCBossDamageBlockPoolSize		= 10;
	private int nCBossDamageBlockEffectPoolSize	= 10;
	private int nCBlockPoolSize					= 108;		// 12 * 9
	private int nCellEffectPoolSIze				= 1;
	private int nBookEffectPoolSize				= 1;

	private int nBlockScorePoolSize				= 10;
	private int nBossDamagePoolSize				= 10;
	private int nFishSize						= 3;
	
	public GameObject														preStar;
	public GameObject														preMiniBlock;								// 일반 보석 터질때 조각 나오는 프리팹
	public GameObject														preMiniBlockEffect;							// 일반 보석 터질때 조각 나오는 프리팹
	public	GameObject														preMissionStar;								// 미션 보석 상자 여는 프리팹
	public	GameObject														preMissionStarEffect;						// 미션 보석 상자 여는 프리팹
	public	GameObject														preFinishScoreStarEffect;					// 게임 종료 스코어별 은하수 효과
	public	GameObject														preMissionStarFruit;						// 미션 과일 상자 여는 프리팹 
	public	GameObject														preCFragment;								// 과일 블록 터질때 나오는 프리팹
	public	GameObject														preFragmentChild;							// 과일 블록 터질때 나오는 프리팹
	public	GameObject														preCBossDamageBlock;						// 보스 공격 블록
	public	GameObject														preCBossDamageBlockEffect;					// 보스 공격 블록
	public	GameObject														preCBlcok;									// 보석 블록
	public	GameObject														preCellEffect;								// 젤리 터질때 나오는 제리 조각 파티클
	
	public	GameObject														preBookEffect;								// "빙고북" 터질때 효과 연출 파티클
	
	public	GameObject														preBlockScore;								// 보석 카운터
	public	GameObject														preBossDamage;								// 보스 카운터
	public	GameObject														preFish;									// 물고기

	//----------------------------------------------------------------------------------------------------
	void Awake()
	{
		// The pool registry is static and ignores types it already holds. If this runs again while
		// the earlier pools are still registered, the new pools are not used.
		Instance = this;
		InitializeObjectPools();
	}
	
	//----------------------------------------------------------------------------------------------------
	private void InitializeObjectPools()
	{
		// 점수 별 (CNewScoreBar)
		if(preStar != null)
		{
			CPoolManager.Instance.CreatePool(PoolType.Star, GetPool(PoolType.Star, preStar, nStarPoolSize));
		}
		
		// 미션 보석 상자 여는 프리팹 연출 효과
		if(preMissionStar != null)
		{
			// MissionStar and MissionStarEffect share the same size, nStarMissionPoolSize (5).
			CPoolManager.Instance.CreatePool(PoolType.MissionStar, GetPool(PoolType.MissionStar, preMissionStar, nStarMissionPoolSize));
		}
		
		// 미션 보석 상자 여는 프리팹 연출 효과2
		if(preMissionStarEffect != null)
		{
			CPoolManager.Instance.CreatePool(PoolType.MissionStarEffect, GetPool(PoolType.MissionStarEffect, preMissionStarEffect, nStarMissionPoolSize));
		}
		
		// 게임 종료 스코어별 은하수 효과
		if(preFinishScoreStarEffect != null)
		{
			CPoolManager.Instance.CreatePool(PoolType.FinishScoreStarEffect, GetPool(PoolType.FinishScoreStarEffect, preFinishScoreStarEffect, nFinishScoreStarPoolSize));
		}
		
		// 미션 과일 상자 여는 프리팹 연출 효과
		if( preMissionStarFruit != null ) 
		{
			CPoolManager.Instance.CreatePool(PoolType.MissionStarFruit, GetPool(PoolType.MissionStarFruit, preMissionStarFruit, nStarMissionFruitSize));
		}
		
		// 블록 터질때 과일 조각형 효과 프리팹
		if( preCFragment != null ) 
		{
			CPoolManager.Instance.CreatePool(PoolType.CFragment, GetPool(PoolType.CFragment, preCFragment, nCFragemntPoolSize));
		}
		
		// 보석 터질때 일반 보석 잔해
		if( preFragmentChild != null ) 
		{
			CPoolManager.Instance.CreatePool(PoolType.FragmentChild, GetPool(PoolType.FragmentChild, preFragmentChild, nFragmentChildPoolSize));
		}
		
		// 보스 공격 블록
		if( preCBossDamageBlock != null ) 
		{
			CPoolManager.Instance.CreatePool(PoolType.CBossDamageBlock, GetPool(PoolType.CBossDamageBlock, preCBossDamageBlock, nCBossDamageBlockPoolSize));
		}
		
		// 보스 공격 블록
		if( preCBossDamageBlockEffect != null ) 
		{
			CPoolManager.Instance.CreatePool(PoolType.CBossDamageBlockEffect, GetPool(PoolType.CBossDamageBlockEffect, preCBossDamageBlockEffect, nCBossDamageBlockEffectPoolSize));
		}
		
		// 보석 터질때 일반 보석 팡파레
		if(preMiniBlockEffect != null) 
		{
			CPoolManager.Instance.CreatePool(PoolType.MiniBlockEffect, GetPool(PoolType.MiniBlockEffect, preMiniBlockEffect, nMiniBlockEffectPoolSize));
		}
		
		// 젤리 터질때 효과
		if(preCellEffect != null)
		{
			// Only one CellEffect object is pooled up front.
			CPoolManager.Instance.CreatePool(PoolType.CellEffect, GetPool(PoolType.CellEffect, preCellEffect, nCellEffectPoolSIze));
		}
		
		// "빙고북" 터질때 효과 연출 파티클
		if(preBookEffect != null)
		{
			CPoolManager.Instance.CreatePool(PoolType.BookEffect, GetPool(PoolType.BookEffect, preBookEffect, nBookEffectPoolSize));
		}
		
		// 보석 카운터
		if(preBlockScore != null)
		{
			CPoolManager.Instance.CreatePool(PoolType.BlockScore, GetPool(PoolType.BlockScore, preBlockScore, nBlockScorePoolSize));
		}
		
		// 보스 카운터
		if(preBossDamage != null)
		{
			CPoolManager.Instance.CreatePool(PoolType.BossDamage, GetPool(PoolType.BossDamage, preBossDamage, nBossDamagePoolSize));
		}
		
		// 물고기
		if(preFish != null)
		{
			CPoolManager.Instance.CreatePool(PoolType.Fish, GetPool(PoolType.Fish, preFish, nFishSize));
		}
	}

	public ObjectPool GetPool(PoolType poolType, GameObject poolGameObject, int poolSize)
	{
		// Every pooled object goes through this callback. It parks the object under traLayerPool
		// at (1000, 1000, 0), away from the board.
		ObjectPool result = new ObjectPool(poolGameObject, poolSize,
			delegate(GameObject go)
			{
				go.transform.parent 	= traLayerPool;
				go.transform.position 	= new Vector3(1000f,1000f,0f);

				// poolType is captured by the closure, so each pool's callback keeps its own type.
				// Only BlockScore and BossDamage objects also get Init.
				switch(poolType)
				{
				case PoolType.BlockScore:
					go.GetComponent<CBlockScore>().Init();
					break;
				case PoolType.BossDamage:
					go.GetComponent<CBossDamage>().Init();
					break;
				}
			});
		return result;
	}
}
