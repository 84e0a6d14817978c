/*
 * Holds the sprites, curve and Spine skeleton assets the play scene draws from; most are set in
 * the inspector and some are filled at run time by matching sprite names against regular
 * expressions. Start builds the boss damage curve, rebuilds the block tables through ChageBlocks,
 * and loads the butterfly Spine assets only where none were assigned. CorStart runs
 * GetThisThemeImg, which picks the bear skin and the matching row of the bear sound table.
 * CorDestroy unloads the bundles named from that same skin index, so it expects GetThisThemeImg to
 * have run first.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text.RegularExpressions;

public class CImgManager : SingletonNotCreate<CImgManager>
{
	public Sprite m_sprOil;
	public Sprite m_sprOil2;
	public Sprite m_sprStatue;
	public Sprite[] m_sprStatue_1;
	public Sprite[] m_sprStatue_2;
	public Sprite[] m_sprStatue_P;
	public Sprite[] m_sprStatue_Line;

	public Sprite sprBlockMaker;
	public Sprite sprBlockMaker_in;
	public Sprite[] sprHoney;
	public Sprite[] sprHoney_p;
	public Sprite[] sprTiles;
	public Sprite[] m_sprTileRs;
	public Sprite[] m_sprTileCs;
	public Sprite[] sprNewIcesInRound;
	public Sprite[] sprNewIces;
	public Sprite[] sprNewIces_h;
	public Sprite sprSlideMoveInfoBox;
	public Sprite[] SprBlockC;
	
	/// <summary>
	/// Built in Start rather than in the inspector; its keys run through (0,0), (0.3,0.2),
	/// (0.6,0.5) and (1,1).
	/// </summary>
	[HideInInspector]
	public AnimationCurve m_ACBossDamagBlock;
	
	public Sprite m_sprMatchBlock;
	public Sprite m_sprMatchBlockC;
	public Sprite m_sprDimensionOil;
	public Sprite m_sprDimensionOilFX;
	public Sprite[] m_sprSpideWeb;
	public Sprite[] m_sprSpideWeb_p;
	
	public Sprite[] sprMission;
	public Sprite sprOnStar;
	public Sprite sprOffStar;

	public Sprite[] sprChoco_p;
	public Sprite[] sprLock_p;
	public Sprite[] sprIce_p;
	public Sprite[] sprBrick_p;
	public Sprite[] sprBox_p;
	public Sprite[] sprSecret;
	public Sprite sprStar;
	public Sprite[] sprOil_p;
	public Sprite[] sprOil_p2;
    public Sprite sprBubble;
	public Sprite[] sprBrickFactoryBlock_p;
	public Sprite[] srpCellBlock;

	public Sprite sprBubbleFactory;
	public Sprite sprBrickFactory;
	public Sprite sprOilFactory;
	
	public Sprite[] SprBlock;
	public Sprite[] SprInStar;
	public Sprite[] SprBall;
    public Sprite sprBookEffect;

	public Sprite[] sprBookBottomEffect;
	public Sprite[] SprBoom;
	public Sprite[] SprLock;
	public Sprite[] SprFinishScoreStar;
	public Sprite[] SprTurnNumber;
	
	public Sprite[] sprBlockEffect;
	public Sprite[] sprIceEffect;
	
	public MyItem[] SprBlockLandings;			///< 착지 모션 이미지
	public MyItem[] SprBrick;
	public MyItem[] SprBallSunders;
	public MyItem[] SprLayer;
	public MyItem[] SprBlockRotate;

	public Sprite m_sprDefaltMissionFly;		///< 미션 애니메이션
	
	public Sprite[] SprFish;
	public Sprite[] SprFishFx;
	public Sprite[] SprFish3Fx;
	
	public Sprite[] SprPreView;
	public Sprite[] sprFruitImg;
		
	private bool isCreated;
	
	/// <summary>
	/// 진행 화면 관련 스파인
	/// </summary>
	public SkeletonDataAsset m_skdAssetDataButterFly		= null;
	public SkeletonDataAsset m_skdAssetDataButterFlyEffect = null;
	public SkeletonDataAsset m_skdAssetDataSpineBear		= null;
	public SkeletonDataAsset m_skdAssetDataSpineBearEffect	= null;
	
	/// <summary>
	/// Bear skin used both in the bundle name and as the row of _nSoundIndexToBears;
	/// GetThisThemeImg maps skin 3 to 1 and any skin of 5 or more to 0.
	/// </summary>
	private int _nSkinType;
	
	/// <summary>
	/// Sprites whose names begin with this prefix are skipped by the block loops; the finish-star
	/// loop in FirstSetting does not check it.
	/// </summary>
	private string strDelkey = "DELETED_";
	private string _strBearSpinePath = "SpineData/game_bear/";
	private string _strBearSpineSkeletonDataName = "/SkeletonData_bear";
	private string _strBearEffestPath = "escape";

	/// <summary>
	/// Reallocated as three zeros on each GetThisThemeImg call, then filled from one table row;
	/// CorDestroy sets it to null.
	/// </summary>
	public int[] m_nSoundIndexToBearCurrent = null;
	private int[,] _nSoundIndexToBears = new int[5, 3]
	{
		{ 0, 2, 2 },
		{ 1, 2, 2 },
		{ 3, 1, 1 },
		{ 1, 2, 2 },
		{ 2, 0, 2 },
	};
	
	/// <summary>
	/// ChageBlocks does all its work before its first yield, so the block tables are already filled
	/// when StartCoroutine returns here.
	/// </summary>
	void Start()
	{
		m_ACBossDamagBlock = new AnimationCurve(
			new Keyframe(0, 0f, 1f, 0),
			new Keyframe(0.3f, 0.2f, 1, 0),
			new Keyframe(0.6f, 0.5f, 1, 0),
			new Keyframe(1, 1, 1, 0)
			);
		
		isCreated = true;
		
		StartCoroutine(ChageBlocks());
		
		// 플라이 인 플라이 미션 나비 스파인		
		if( m_skdAssetDataButterFly == null ) {
			// Loaded only when the inspector left the field empty; the effect asset below follows
			// the same rule.
			m_skdAssetDataButterFly = Singleton<MyInfo>.Instance.GetSpineBundleSkeletonData( "SkeletonDataButterfly" );
		}
		if( m_skdAssetDataButterFlyEffect == null ) {
			m_skdAssetDataButterFlyEffect = Singleton<MyInfo>.Instance.GetSpineBundleSkeletonData( "SkeletonDataButterflyEffect" );
		}
	}
	
	/// <summary>
	/// Does nothing unless the setup's block set is 1, and then leaves the inspector arrays as they
	/// are. Otherwise it allocates SprBlock (25), SprBlockLandings (25 items of 3 frames) and
	/// SprBallSunders (6 items of 4 frames) and fills them from the block1 folder. Each name is
	/// tested against all three patterns independently, so one sprite can fill slots in several
	/// tables.
	/// </summary>
	public IEnumerator ChageBlocks()
	{
		if(SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nBlock != 1)	yield break;
		
		SprBlock = new Sprite [25];
		SprBlockLandings = new MyItem[25];
		for(int i = 0; i < SprBlockLandings.Length; i++)
		{
			SprBlockLandings[i] = new MyItem(3);
		}
		SprBallSunders = new MyItem[6];
		for(int i = 0; i < SprBallSunders.Length; i++)
		{
			SprBallSunders[i] = new MyItem(4); // 유닛(블럭) 최대 4방향
		}
		Sprite [] blockSpritesTrim = Resources.LoadAll<Sprite>(Singleton<MyGameInfo>.Instance.pathImageInPlayGameScene  + "block" + SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nBlock);
		
		// "b7_0" is the plain image of block 7 and goes to SprBlock[6].
		Regex rex_block = new Regex(@"^b(\d\d?)_0$");			// 블럭 이미지
		// Landing frames start at 16: "b3_17" gives block 3 and frame 17 - 16 = 1, so it goes to
		// SprBlockLandings[2].items[1]; lower frames give a negative index and are skipped.
		Regex rex_block_landing = new Regex(@"^b(\d\d?)_(\d\d)$");		// 착지 모션 이미지
		// Only one character follows "b", so two-digit blocks never match. "b3_12" gives item 3
		// and frame 12 - 11 = 1, so it goes to SprBallSunders[2].items[1]; the range check below
		// keeps frames 11 to 14 only.
		Regex rex_ball_sunder = new Regex(@"^b(.)_(\d\d?)$");		// 블럭 파괴모션 이미지
		int tmpNum = 0;
		int tmpNum2 = 0;
		foreach(Sprite tmp in blockSpritesTrim)
		{
			if(tmp.name.StartsWith(strDelkey)) continue;
			if(rex_block.IsMatch(tmp.name))
			{
				tmpNum = Convert.ToInt16(rex_block.Matches(tmp.name)[0].Groups[1].Value);
				if(tmpNum <= 25)
				{
					SprBlock[tmpNum - 1] = tmp;
				}
			}
			if(rex_block_landing.IsMatch(tmp.name))
			{
				tmpNum = Convert.ToInt16(rex_block_landing.Matches(tmp.name)[0].Groups[1].Value);
				if(tmpNum <= 25)
				{
					tmpNum2 = Convert.ToInt16(rex_block_landing.Matches(tmp.name)[0].Groups[2].Value);
					// A name like "b3_12" also matches here but gives -4 and is dropped, so it
					// fills only a sunder frame.
					tmpNum2 -= 16;
					if(tmpNum2 >= 0)
					{
						SprBlockLandings[tmpNum-1].items[tmpNum2] = tmp;
					}
				}
			}
			if(rex_ball_sunder.IsMatch(tmp.name))
			{
				tmpNum = Convert.ToInt16(rex_ball_sunder.Matches(tmp.name)[0].Groups[1].Value);
				if(tmpNum <= 6)
				{
					tmpNum2 = Convert.ToInt16(rex_ball_sunder.Matches(tmp.name)[0].Groups[2].Value);
					tmpNum2 -= 11;
					if(tmpNum2 >= 0 && tmpNum2 < 4)
					{
						SprBallSunders[tmpNum-1].items[tmpNum2] = tmp;
					}
				}
			}
		}
		
		yield return 0;
	}
	
	/// <summary>
	/// Fills the in-game tables from the ssPlayInGame and ssPlayInGameNGUI sheets. It allocates
	/// SprInStar, SprBoom, SprLock, SprFinishScoreStar, SprLayer and SprBrick itself, but writes
	/// into SprBlock, SprBlockLandings and SprBall as they already are.
	/// </summary>
	private void FirstSetting()
	{
		// block set
		Sprite [] blockSpritesTrim = Resources.LoadAll<Sprite>(Singleton<MyGameInfo>.Instance.pathImageInPlayGameScene  +   "ssPlayInGame" );
		Sprite [] blockSpritesTrim2 = Resources.LoadAll<Sprite>(Singleton<MyGameInfo>.Instance.pathImageInPlayGameScene  +   "ssPlayInGameNGUI" );
		Sprite [] blockSpritesTrim3 = Resources.LoadAll<Sprite>(Singleton<MyGameInfo>.Instance.pathImageInPlayGameScene  +   "numInGame");
		
		int nBallCount = 6;
		SprInStar = new Sprite[2];
		SprBoom = new Sprite[nBallCount];
		// Frame counts per layer: "l5_15" goes to SprLayer[4].items[15], the last of its sixteen
		// slots.
		int[] nLayerSizes = new int[8] { 3, 4, 3, 8, 16, 6, 5, 6 };
		SprLayer = new MyItem[8];
		for(int i = 0; i < 8; i++)
		{
			SprLayer[i] = new MyItem(nLayerSizes[i]);
		}
		int nLockCount = 4;
		SprLock = new Sprite[nLockCount];
		SprBrick = new MyItem[3];
		for(int i = 0; i < SprBrick.Length; i++)
		{
			SprBrick[i] = new MyItem(4);
		}
		SprFinishScoreStar = new Sprite[4];
		
		Regex rex_block = new Regex(@"^b(\d\d?)_0$");
		Regex rex_block_landing = new Regex(@"^b(\d\d?)_(\d\d)$");
		Regex rex_in_star = new Regex(@"^in_star_(.)$");
		Regex rex_ball = new Regex(@"^b(.)_10$");
		Regex rex_boom = new Regex(@"^b(.)_bomb$");
		Regex rex_layer = new Regex(@"^l(.)_(\d\d?)$");
		// Lock numbers are zero-based: "lock_0" goes to SprLock[0], and only 0 to 3 are kept.
		Regex rex_lock = new Regex(@"^lock_(.)$");
		// The first number is used as the item index as written and the second is one-based:
		// "b8_1_2" goes to SprBrick[1].items[1].
		Regex rex_brick = new Regex(@"^b8_(\d)_(\d)$");
		Regex rex_finish_star = new Regex(@"star_fx_(\d)$");
		int tmpNum = 0;
		int tmpNum2 = 0;
		foreach(Sprite tmp in blockSpritesTrim)
		{
			if(tmp.name.StartsWith(strDelkey)) continue;
			if(rex_block.IsMatch(tmp.name))
			{
				tmpNum = Convert.ToInt16(rex_block.Matches(tmp.name)[0].Groups[1].Value);
				if(tmpNum <= 25)
				{
					SprBlock[tmpNum - 1] = tmp;
				}
			}
			if(rex_block_landing.IsMatch(tmp.name))
			{
				tmpNum = Convert.ToInt16(rex_block_landing.Matches(tmp.name)[0].Groups[1].Value);
				if(tmpNum <= 25)
				{
					tmpNum2 = Convert.ToInt16(rex_block_landing.Matches(tmp.name)[0].Groups[2].Value);
					tmpNum2 -= 16;
					if(tmpNum2 >= 0)
					{
						SprBlockLandings[tmpNum-1].items[tmpNum2] = tmp;
					}
				}
			}
			if(rex_in_star.IsMatch(tmp.name))
			{
				tmpNum = Convert.ToInt16(rex_in_star.Matches(tmp.name)[0].Groups[1].Value);
				if(tmpNum <= 2)
				{
					SprInStar[tmpNum - 1] = tmp;
				}
			}
			if(rex_ball.IsMatch(tmp.name))
			{
				tmpNum = Convert.ToInt16(rex_ball.Matches(tmp.name)[0].Groups[1].Value);
				if(tmpNum <= nBallCount)
				{
					SprBall[tmpNum - 1] = tmp;
				}
			}
			if(rex_boom.IsMatch(tmp.name))
			{
				tmpNum = Convert.ToInt16(rex_boom.Matches(tmp.name)[0].Groups[1].Value);
				if(tmpNum <= nBallCount)
				{
					SprBoom[tmpNum - 1] = tmp;
				}
			}
			if(rex_layer.IsMatch(tmp.name))
			{
				tmpNum = Convert.ToInt16(rex_layer.Matches(tmp.name)[0].Groups[1].Value);
				if(tmpNum <= 8)
				{
					tmpNum2 = Convert.ToInt16(rex_layer.Matches(tmp.name)[0].Groups[2].Value);
					SprLayer[tmpNum - 1].items[tmpNum2] = tmp;
				}
			}
			if(rex_lock.IsMatch(tmp.name))
			{
				tmpNum = Convert.ToInt16(rex_lock.Matches(tmp.name)[0].Groups[1].Value);
				if(tmpNum < nLockCount)
				{
					SprLock[tmpNum] = tmp;
				}
			}
			if(rex_brick.IsMatch(tmp.name))
			{
				tmpNum = Convert.ToInt16(rex_brick.Matches(tmp.name)[0].Groups[1].Value);
				if(tmpNum <= 8)
				{
					tmpNum2 = Convert.ToInt16(rex_brick.Matches(tmp.name)[0].Groups[2].Value);
					SprBrick[tmpNum].items[tmpNum2 - 1] = tmp;
				}
			}
		}
		
		foreach(Sprite tmp in blockSpritesTrim2)
		{
			if(rex_finish_star.IsMatch(tmp.name))
			{
				tmpNum = Convert.ToInt16(rex_finish_star.Matches(tmp.name)[0].Groups[1].Value);
				if(tmpNum <= 3)
				{
					SprFinishScoreStar[tmpNum] = tmp;
				}
			}
		}
		
		// Only the local array reference is dropped before the collection; the matched sprites
		// stay referenced by the tables.
		blockSpritesTrim = null;
		GC.Collect();
	}
	
	public IEnumerator CorStart()
	{
		GetThisThemeImg();
		
		yield return 0;
	}

	/// <summary>
	/// Unload names are rebuilt from the stored _nSkinType and the effect suffix, mirroring the
	/// load in GetThisThemeImg.
	/// </summary>
	public IEnumerator CorDestroy()
	{
		SingletonNotCreate<BundleData>.Instance.DoUnLoadAssetBundleData(BundleSpineName.GetInGameBear(_nSkinType), true);
		SingletonNotCreate<BundleData>.Instance.DoUnLoadAssetBundleData("SkeletonData_bear"+ _strBearEffestPath, true);
		
		m_skdAssetDataSpineBear 		= null;
		m_skdAssetDataSpineBearEffect = null;
		
		if(m_nSoundIndexToBearCurrent != null) {
			m_nSoundIndexToBearCurrent = null;
		}
		yield return 0;
	}
	
	/// <summary>
	/// Bear assets load only when m_nBearCount or m_nMissionHoneyGom is non-zero. A non-zero
	/// m_nMissionMatchBlock then overrides both assets and the sounds with skin 1, so it wins when
	/// both hold. With neither condition, the bear asset fields keep their previous values and the
	/// sound indices stay zero.
	/// </summary>
	public void GetThisThemeImg()
	{
		m_nSoundIndexToBearCurrent = new int[3];
		_nSkinType = SingletonNotCreate<CSkinChangeManager>.Instance.nMySkinType;
		if( MyGameInfo.mcd_playInfo.m_nBearCount != 0 || MyGameInfo.mcd_playInfo.m_nMissionHoneyGom != 0 ) {
			// Skin 3 gets the skin-1 bear and row {1, 2, 2}; skin 6 gets the skin-0 bear and row
			// {0, 2, 2}.
			if(SingletonNotCreate<CSkinChangeManager>.Instance.nMySkinType == 3)
			{
				_nSkinType = 1;
			}
			if(SingletonNotCreate<CSkinChangeManager>.Instance.nMySkinType >= 5)
			{
				_nSkinType = 0;
			}

			m_skdAssetDataSpineBear = Singleton<MyInfo>.Instance.GetSpineBundleSkeletonData( BundleSpineName.GetInGameBear(_nSkinType) );
			m_skdAssetDataSpineBearEffect = Singleton<MyInfo>.Instance.GetSpineBundleSkeletonData( "SkeletonData_bear"+ _strBearEffestPath );
			
			for(int i = 0; i < m_nSoundIndexToBearCurrent.Length; i++)
			{
				m_nSoundIndexToBearCurrent[i] = _nSoundIndexToBears[_nSkinType,i];
			}
		}
		
		// 매치 스페셜 이펙트도 같이
		if ( MyGameInfo.mcd_playInfo.m_nMissionMatchBlock != 0 ) {
			m_skdAssetDataSpineBear = Singleton<MyInfo>.Instance.GetSpineBundleSkeletonData( BundleSpineName.GetInGameBear(1) );
			m_skdAssetDataSpineBearEffect = Singleton<MyInfo>.Instance.GetSpineBundleSkeletonData( "SkeletonData_bear"+ _strBearEffestPath );
			
			for(int i = 0; i < m_nSoundIndexToBearCurrent.Length; i++)
			{
				m_nSoundIndexToBearCurrent[i] = _nSoundIndexToBears[1,i];
			}
		}
	}
}
