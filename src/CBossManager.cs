/*
 * Runs the boss-stage presentation around a puzzle stage: it sets up the boss, the caged animal
 * and the HP bar, plays the opening and closing dialogues, and tears everything down again. The
 * game is expected to call CorStart, then CorStartBossEvent, then CorEndBossEvent, and finally
 * CorDestroy. CorStart subscribes to orientation changes and CorDestroy unsubscribes.
 * MyGameInfo.mcd_playInfo.numBossStageType picks the flow: type 2 uses CBoss at the stage position
 * with a caged animal, and types 1 and 4 show mBossObj and send objects flying toward the stage's
 * factory blocks, with type 4 also caging an animal. Orientation changes move the HP bar and cage
 * and re-sort the animal's renderer.
 */
using UnityEngine;
using System.Collections;

public class CBossManager : Singleton<CBossManager>
{
	public Transform m_traBossStage;
	public Transform m_preBossBg;


	public GameObject m_objBlackBossEnd;								// 보스 엔딩에 흑백 화면쌓는 용도
	public GameObject mBossObj;
	public GameObject CBoss;
	public Transform preFlyFactory;
	public Transform flyStartPos;
	public Transform BossStagePos;
	public Transform BossTargetPos;
	public Transform mBossTargetPos;
	public SkeletonAnimation AnimalAni;							// 팬더,오소리,강아지 등 동물에 대한 SkeletonAnimation
	public SkeletonAnimation AnimalCage;						// 새장에 대한 SkeletonAnimation
	[HideInInspector]
	public SkeletonDataAsset AnimalCageAsset;					// 새장에 대한 SkeletonDataAsset

	private Transform m_PreAnimalAni;							// 동물에 대한 Transform (instantiate 대상)
	public Transform preAnimalAni;
	public UILabel UIHpLabel;									// 보스 HP Label UI
	public Transform UIHPBg;									// 보스 HP BG Label UI
	public UISprite UIHPBar;									// 보스 HP Bar UI

	public Transform traBossHp_L;								// 보스 HP 부모 transform 가로형
	public Transform traBossHp_P;								// 보스 HP 부모 transform 세로형

	private Transform transFlyFactoryTmp;
	private CBossDropFactory scripteFlyRainbowFactory;
	public Transform tranChangeEffect;

	private string strAnimalAniHappy = "happy";
	private string strAnimalAniSad = "Map_Idle";				// Panda IDLE
	private string strAnimalAniEnd = "end";
	private string strAnimalAniChange = "Change";				// 캐릭터가 동물로 변신
	private string strAnimalAniManIdle = "Human_Idle";			// 변신한 인간 IDLE

	private string strCageDestory = "disappear";				// 새장 부숨

	/// <summary>
	/// Cage local positions for each orientation. Only x differs, so the cage shifts sideways when
	/// the screen turns and keeps its height.
	/// </summary>
	private Vector3 vCagePos_L = new Vector3(58.1f,-6.67f,0f);	// 새장 Local Position 가로
	private Vector3 vCagePos_P = new Vector3(0.76f,-6.67f,0f);	// 새장 Local Position 세로
	/// <summary>
	/// The starting scale of each spawned animal. CorAniCangeMan grows it from here in steps of
	/// 0.1.
	/// </summary>
	private Vector3 vAnimalScale = new Vector3(0.6f, 0.6f, 0.6f);

	[HideInInspector]
	public Vector3 m_vecBossStartPos = Vector3.zero;

	void Start()
	{
		m_vecBossStartPos = this.CBoss.transform.position;
	}

	/// <summary>
	/// FindChild compares against this name. It is the name Instantiate gives a clone of an object
	/// called "BossBG", which lets SetMakeBossBg and CorDestroy find the spawned background.
	/// </summary>
	private string _strBossBg = "BossBG(Clone)";
	// 
	// 카메라 Orientation 변경 이벤트
	//
	
	public void OnScreenChange(emOrientation type)
	{

		// This runs before the orientation check, so the animal's sorting is refreshed on every
		// orientation change, including the forced call from CorStart.
		ApplyAnimalDepthLevel();
		if (type == emOrientation.LandscapView) 
		{
			if(SingletonNotCreate<CStageManger>.Instance.stageNum == 16)
				SingletonNotCreate<CGameManager>.Instance.SetObjBlockHighlightRePosition(-0.145f,0.786f,0f);
		}
		else if(type == emOrientation.PortraitView )
		{
			if(SingletonNotCreate<CStageManger>.Instance.stageNum == 16)
				SingletonNotCreate<CGameManager>.Instance.SetObjBlockHighlightRePosition(-0.12f,0.625f,0f);
		}
		
	}
	
	
	void OnEnable()
	{
		// Returns early if the bundle has no cage skeleton data. In that case the AnimalCage asset
		// is left as it was.
		if(Singleton<MyInfo>.Instance.GetSpineBundleSkeletonData("SkeletonData_cage") == null	){
			return;
		}
			
		AnimalCageAsset = Singleton<MyInfo>.Instance.GetSpineBundleSkeletonData("SkeletonData_cage");
		AnimalCage.skeletonDataAsset = AnimalCageAsset;
	}
	
	void OnDisable()
	{
		// Unhooks the cage asset and destroys the spawned animal instance. OnEnable can then
		// attach the bundle data again, and the next CorStartBossEvent spawns a fresh animal.
		AnimalCage.skeletonDataAsset = null;
		if (AnimalCageAsset)
		{
			AnimalCageAsset = null;
		}
		
		preAnimalAni = null;
		if(m_PreAnimalAni)
			Object.Destroy(m_PreAnimalAni.gameObject);
		
		m_PreAnimalAni = null;
	}
	
	
	public IEnumerator CorStart()
	{
		// Each call adds the handler once more, so it must be matched by the removal in
		// CorDestroy. The forced call right after applies the current orientation without waiting
		// for a change event.
		COrientationManager.OnScreenChangeEvent += OnScreenChange;
		if (SingletonNotCreate<CUIManager>.Instance.isLandscapeMode)
			OnScreenChange(emOrientation.LandscapView);
		else
			OnScreenChange(emOrientation.PortraitView);
		// Type 0 has no boss. The HP UI and cage stay untouched.
		if (MyGameInfo.mcd_playInfo.numBossStageType == 0)
			yield break;
		TweenAlpha.Begin(UIHPBg.gameObject, 0.1f, 1.0f);
		TweenAlpha.Begin(UIHpLabel.gameObject, 0.1f, 1.0f);
		
		AnimalCage.Reset();
		AnimalCage.state.ClearTrack(0);
		// The cage shows only for types other than 1 and only when numBossIndex is not 40000.
		if (MyGameInfo.mcd_playInfo.numBossStageType == 1 || MyGameInfo.mcd_playInfo.numBossIndex == 40000 )
		{
			AnimalCage.gameObject.SetActive(false);
		}
		else
			AnimalCage.gameObject.SetActive(true);
		
		yield return 0;
	}
	
	private IEnumerator CorBossChat(bool isStart, bool isClear)
	{
		// Picks the dialogue from a base index. The opening uses the base, a clear uses base+1 and
		// a failure uses base+2. For example, a base of 10 gives 10, 11 or 12, and that number is
		// cast straight to emTalkType.
		var startTalkIndex = MyGameInfo.mcd_playInfo.numBossStartTalkIndex;
		
		if(isStart == false)
		{
			if(isClear)
			{
				startTalkIndex ++;
			}
			else
			{
				startTalkIndex += 2;
			}
		}

		
		Singleton<MyInfo>.Instance.m_TalkType = (emTalkType)startTalkIndex;
		Singleton<CTalkManager>.Instance.m_bTalkEnd = false;
		Singleton<CTalkManager>.Instance.Start_Talk();
		
		// Polls each frame until CTalkManager sets m_bTalkEnd. Resetting the flag to false first
		// keeps a value left over from an earlier talk from ending the wait at once.
		while(Singleton<CTalkManager>.Instance.m_bTalkEnd == false)
			yield return 0;
		if(isStart == false)
		{
			if(isClear)
			{
				// 보스 HIT모션
				if(MyGameInfo.mcd_playInfo.numBossStageType == 2)
				{
					SingletonNotCreate<CBossController>.Instance.isPlayingCancel = true;
					StartCoroutine(SingletonNotCreate<CBossController>.Instance.CorSetAni(CBossController.emAniIndex.ending_lose2, false));
					SingletonNotCreate<CBossController>.Instance.RunBoss();
				}
				
				TweenAlpha.Begin(UIHpLabel.gameObject, 0.3f, 0.0f);
				TweenAlpha.Begin(UIHPBg.gameObject, 0.5f, 0.0f);
				
				// For type 4 with an animal, the cage must finish breaking before the animal
				// changes. Both steps are awaited, so CorEndBossEvent does not finish until they
				// are done.
				if(MyGameInfo.mcd_playInfo.numBossIndex != 40000 && MyGameInfo.mcd_playInfo.numBossStageType == 4)
				{
					// 감옥 터짐
					yield return StartCoroutine(CorAniCageDestory());
					// 인간으로 변신
					yield return StartCoroutine(CorAniCangeMan());
				}
			}
		}

	}

	private void SetAnimalAni(string aniName,bool isLoop)
	{
		// Only a type 2 stage with a spawned animal (numBossIndex not 40000) gets a new animation.
		// Every other case is ignored.
		if(MyGameInfo.mcd_playInfo.numBossStageType != 2)
			return;
		if (MyGameInfo.mcd_playInfo.numBossIndex == 40000)
			return;
		
		AnimalAni.Reset();
		AnimalAni.state.ClearTrack(0);
		AnimalAni.state.SetAnimation(0, aniName, isLoop);
	}
	
	private IEnumerator CorAniCageDestory()
	{
		AnimalCage.state.SetAnimation(0, strCageDestory, false);
		// The cage is hidden 2 seconds after the "disappear" animation starts.
		yield return new WaitForSeconds(2.0f);
		AnimalCage.gameObject.SetActive(false);
	}

	private IEnumerator CorAniCangeMan()
	{
		// 동물 팀 캐릭터 인간 변환 모션

		int index = (int)(MyGameInfo.mcd_playInfo.numBossIndex*0.5f-1.0f);
		
		Transform tmpTrans = AnimalAni.transform;
		// Moves the animal onto the action layer and waits a frame before tweening its parent 2.5
		// units down.
		tmpTrans.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
		yield return new WaitForEndOfFrame();
		TweenPosition.Begin(tmpTrans.parent.gameObject ,0.5f,new Vector3(0.0f, -2.5f, 0.0f));
		
		int count = 0;
		// Five steps of +0.1 every 0.1 s grow the animal from 0.6 to 1.1 over about half a second.
		while(count < 5)
		{
			tmpTrans.localScale =  new Vector3(tmpTrans.localScale.x + 0.1f, tmpTrans.localScale.y + 0.1f, tmpTrans.localScale.z + 0.1f);
			count++;
			yield return new WaitForSeconds(0.1f);	
		}
		
		yield return new WaitForSeconds(0.3f);
		// The overlay comes on first. ApplyAnimalDepthLevel(true) then places the animal just
		// above it, so the change plays over the darkened screen.
		this.m_objBlackBossEnd.SetActive (true);
		SingletonNotCreate<CGameCatManager>.Instance.Change_CatAni (Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_ReadyGo);
		CGameSoundManager.instance.PlayOneShot (CGameSoundManager.EFFECT_SOUND.SE_ITEM_Clear);
		AnimalAni.Reset();
		AnimalAni.state.ClearTrack(0);
		// 캐릭터가 변신함.
		AnimalAni.state.SetAnimation(0, strAnimalAniChange, false);
		ApplyAnimalDepthLevel(true);

		// Waits 4.5 s for the change animation, then hides both the overlay and the animal.
		yield return new WaitForSeconds(4.5f);

		TweenColor.Begin (this.m_objBlackBossEnd, 0.5f, Color.clear);
		this.m_objBlackBossEnd.SetActive (false);
		this.AnimalAni.gameObject.SetActive (false);
	}

	private void ApplyAnimalDepthLevel(bool forceSet = false)
	{
		//  캐릭터(동물) 애니가 재생중일은 Canvas가 아니므로 해당 오브젝트의 Depth 조절 필요.
		//  depth는 Canvas보다는 위, Gamehelper Canvas보다는 아래에 있도록 조정
		if(AnimalAni == null)
			return;

		// Reads the name of track 0's current animation. A forced call or one of the human-form
		// animations moves the renderers; any other animation leaves their sorting unchanged.
		string anim = AnimalAni.state.GetCurrent (0).animation.name;

		if (forceSet
			|| anim == this.strAnimalAniChange
			||anim == "Human_Event"
			|| anim == this.strAnimalAniManIdle) 
		{
			var mr = AnimalAni.GetComponent<MeshRenderer> ();

			if(m_objBlackBossEnd != null)
			{
				var sr = m_objBlackBossEnd.GetComponent<SpriteRenderer> ();

				// Landscape is assumed either from the UI flag or from a screen at least as wide
				// as it is tall. In landscape, the animal (order 10) and the overlay (order 9)
				// share "MapLine" so the animal draws on top. In portrait they go to the separate
				// "gamehelper" and "boom" layers.
				if (SingletonNotCreate<CUIManager>.Instance.isLandscapeMode || UnityEngine.Screen.width >=  UnityEngine.Screen.height) 
				{
					if(mr!=null)
					{
						mr.sortingLayerName = "MapLine";
						mr.sortingOrder = 10;
					}
					if(sr!=null)
					{
						sr.sortingLayerName = "MapLine";
						sr.sortingOrder = 9;
					}
				}
				else
				{
					if(mr!=null)
					{
						mr.sortingLayerName = "gamehelper";
						mr.sortingOrder = 10;
					}
					if(sr!=null)
					{
						sr.sortingLayerName = "boom";
						sr.sortingOrder = 0;
					}
				}
			}
		}
	}

	public void UpdateAnimalData()
	{
		// Both branches set the same layers. Only the cage's local position differs between them.
		if(SingletonNotCreate<CUIManager>.Instance.isLandscapeMode || UnityEngine.Screen.width >=  UnityEngine.Screen.height)
		{
			if (AnimalAni != null) {
				AnimalAni.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
			}
			AnimalCage.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
			AnimalCage.transform.parent.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
			AnimalCage.transform.localPosition = vCagePos_L;
		}
		else
		{
			if (AnimalAni != null) {
				AnimalAni.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
			}
			AnimalCage.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
			AnimalCage.transform.parent.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
			AnimalCage.transform.localPosition = vCagePos_P;
		}
	}
		
	public IEnumerator CorStartBossEvent()
	{
		if (MyGameInfo.mcd_playInfo.numBossStageType == 2){
			if(MyGameInfo.mcd_playInfo.numBossIndex != 40000){
				// Maps the boss index to an animal prefab. For example, numBossIndex 8 gives
				// (int)(8*0.5-1)=3, so the path is "animal4". The instance becomes a sibling of
				// the cage, sits at its origin and loops the idle animation.
				var nIndex = (int)(MyGameInfo.mcd_playInfo.numBossIndex*0.5f-1.0f);
				var path = "Prefabs/GameScene/animal"+(nIndex+1);
				preAnimalAni = Resources.Load(path, typeof(Transform))as Transform;
				m_PreAnimalAni = Instantiate(preAnimalAni)as Transform;
				m_PreAnimalAni.parent = AnimalCage.transform.parent;
				m_PreAnimalAni.localPosition = Vector3.zero;
				m_PreAnimalAni.localScale = vAnimalScale;
				AnimalAni = m_PreAnimalAni.GetComponent<SkeletonAnimation>();
				AnimalAni.gameObject.SetActive(true);
				AnimalAni.Reset ();
				AnimalAni.state.ClearTrack (0);
				AnimalAni.state.SetAnimation(0, strAnimalAniSad, true);
				
				UpdateAnimalData();
			}
			UIHPBg.gameObject.SetActive(true);
			UIHpLabel.gameObject.SetActive(true);
			
			// Only type 2 moves CBoss to BossStagePos. CorDestroy later puts it back at
			// m_vecBossStartPos.
			CBoss.transform.position = BossStagePos.position;
			SetHPBarPos();
		}
		else if(MyGameInfo.mcd_playInfo.numBossStageType == 1){
			UIHPBg.gameObject.SetActive(true);
			UIHpLabel.gameObject.SetActive(true);
			mBossObj.SetActive(true);
			// The boss controller's type comes straight from numBossIndex.
			SingletonNotCreate<CmBossController>.Instance.nBossType = MyGameInfo.mcd_playInfo.numBossIndex;
			SetHPBarPos();
		}
		else if(MyGameInfo.mcd_playInfo.numBossStageType == 4)
		{
			if(MyGameInfo.mcd_playInfo.numBossIndex != 40000){
				// On stage 218, numBossIndex is set to 8 just for prefab selection, which gives
				// "animal4". It is set to 10 afterwards, before being passed to CmBossController
				// as nBossType.
				if(SingletonNotCreate<CStageManger>.Instance.stageNum == 218){
					MyGameInfo.mcd_playInfo.numBossIndex = 8;
				}
					var nIndex = (int)(MyGameInfo.mcd_playInfo.numBossIndex*0.5f-1.0f);
					var path = "Prefabs/GameScene/animal"+(nIndex+1);
					preAnimalAni = Resources.Load(path, typeof(Transform))as Transform;
					m_PreAnimalAni = Instantiate(preAnimalAni)as Transform;
					m_PreAnimalAni.parent = AnimalCage.transform.parent;
					m_PreAnimalAni.localPosition = Vector3.zero;
					m_PreAnimalAni.localScale = vAnimalScale;
					AnimalAni = m_PreAnimalAni.GetComponent<SkeletonAnimation>();
					AnimalAni.gameObject.SetActive(true);
					AnimalAni.Reset ();
					AnimalAni.state.ClearTrack (0);
					AnimalAni.state.SetAnimation(0, strAnimalAniSad, true);
					AnimalCage.gameObject.SetActive(true);
					
					UpdateAnimalData();
				}
				if(SingletonNotCreate<CStageManger>.Instance.stageNum == 218){
					MyGameInfo.mcd_playInfo.numBossIndex = 10;
				}
				UIHPBg.gameObject.SetActive(true);
				UIHpLabel.gameObject.SetActive(true);
				mBossObj.SetActive(true);
				SingletonNotCreate<CmBossController>.Instance.nBossType = MyGameInfo.mcd_playInfo.numBossIndex;
				SetHPBarPos();
			}
		
		// CBoss is activated for every type, and its event animation and opening dialogue both run
		// before any attack.
		CBoss.SetActive(true);
		
		yield return StartCoroutine(SingletonNotCreate<CBossController>.Instance.CorSetAni( CBossController.emAniIndex.event1_1 ,false));
		
		yield return StartCoroutine(CorBossChat(true , false));
		
		if(MyGameInfo.mcd_playInfo.numBossStageType == 1 || MyGameInfo.mcd_playInfo.numBossStageType == 4){
			SingletonNotCreate<CBossController>.Instance.SetAni( CBossController.emAniIndex.Attack1 ,false);
			yield return new WaitForSeconds(0.7f);
			// Spawns one flying object per rainbow, bubble, brick and oil factory in the stage.
			// Each object goes from flyStartPos to its factory and is tagged with that factory's
			// color, 0.7 s into the Attack1 animation.
			foreach(var ucr in SingletonNotCreate<CStageManger>.Instance.listRainbowFactory){
				transFlyFactoryTmp = Instantiate(preFlyFactory);
				scripteFlyRainbowFactory = transFlyFactoryTmp.GetComponent<CBossDropFactory>();
				scripteFlyRainbowFactory.toVec = ucr.MyTran.position; 
				scripteFlyRainbowFactory.fromVec = flyStartPos.position;
				scripteFlyRainbowFactory.objFctory = ucr.gameObject;
				scripteFlyRainbowFactory.type = emBlockColors.emBlockColors_RainBowFactory;
			}
			foreach(var ucr in SingletonNotCreate<CStageManger>.Instance.listBubbleFactory){
				
				transFlyFactoryTmp = Instantiate(preFlyFactory);
				scripteFlyRainbowFactory = transFlyFactoryTmp.GetComponent<CBossDropFactory>();
				scripteFlyRainbowFactory.toVec = ucr.MyTran.position; 
				scripteFlyRainbowFactory.fromVec = flyStartPos.position;
				scripteFlyRainbowFactory.objFctory = ucr.gameObject;
				scripteFlyRainbowFactory.type = emBlockColors.emBlockColors_BubbleFactory;
			}
			foreach(var ucr in SingletonNotCreate<CStageManger>.Instance.listBrickFactory){
				
				transFlyFactoryTmp = Instantiate(preFlyFactory);
				scripteFlyRainbowFactory = transFlyFactoryTmp.GetComponent<CBossDropFactory>();
				scripteFlyRainbowFactory.toVec = ucr.MyTran.position; 
				scripteFlyRainbowFactory.fromVec = flyStartPos.position;
				scripteFlyRainbowFactory.objFctory = ucr.gameObject;
				scripteFlyRainbowFactory.type = emBlockColors.emBlockColors_BrickBlockFactory;
			}
			foreach(var ucr in SingletonNotCreate<CStageManger>.Instance.listOilFactory){
				transFlyFactoryTmp = Instantiate(preFlyFactory);
				scripteFlyRainbowFactory = transFlyFactoryTmp.GetComponent<CBossDropFactory>();
				scripteFlyRainbowFactory.toVec = ucr.MyTran.position; 
				scripteFlyRainbowFactory.fromVec = flyStartPos.position;
				scripteFlyRainbowFactory.objFctory = ucr.gameObject;
				scripteFlyRainbowFactory.type = emBlockColors.emBlockColors_OilBlockFactory;
			}
			
			yield return new WaitForSeconds(1);

			// After a 1-second wait, this plays without being awaited, and the boss starts
			// running.
			StartCoroutine(SingletonNotCreate<CBossController>.Instance.CorSetAni( CBossController.emAniIndex.ending_lose1,false));
			
			SingletonNotCreate<CBossController>.Instance.RunBoss();
		}
		
		yield return 0;
	}
	
	public IEnumerator CorEndBossEvent(bool isClear)
	{
		// Types 1 and 4 fade the HP UI here as well, after the dialogue and any cage or change
		// sequence inside it.
		if(MyGameInfo.mcd_playInfo.numBossStageType == 1 || MyGameInfo.mcd_playInfo.numBossStageType == 4){

			yield return StartCoroutine(CorBossChat(false, isClear));
			TweenAlpha.Begin(UIHpLabel.gameObject, 0.3f, 0.0f);
			TweenAlpha.Begin(UIHPBg.gameObject, 0.5f, 0.0f);
		}
		else{
			// On other types, a clear plays the sad animation to its end before the closing
			// dialogue.
			if(isClear)
		  		yield return StartCoroutine(SingletonNotCreate<CBossController>.Instance.CorSetAni( CBossController.emAniIndex.sad ,false));
			
			yield return StartCoroutine(CorBossChat(false, isClear));
			
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	
	public void SetHPBarPos()
	{
		// In landscape, the background is turned 90 degrees and scaled for a side bar. In portrait
		// it sits flat under the top parent. The label is also reactivated and reparented.
		if(SingletonNotCreate<CUIManager>.Instance.isLandscapeMode)
		{
			// 보스 HP Bar 부모를 Landscape용 보스 HP 부모로 설정
			UIHPBg.parent = traBossHp_L;
			UIHPBg.localPosition = new Vector3(80,-980,0);
			UIHPBg.localEulerAngles = new Vector3(0,0,90);
			UIHPBg.localScale = new Vector3(1.5f,1.3f,1.0f);
			UIHpLabel.gameObject.SetActive(true);
			UIHpLabel.transform.parent = traBossHp_L;
			UIHpLabel.transform.localPosition = new Vector3(35,-1230,0);
			UIHpLabel.transform.localScale = new Vector3(1.5f,1.5f,1.0f);
		}
		else
		{
			// 보스 HP Bar 부모를 Portrait용 보스 HP 부모로 설정
			UIHPBg.parent = traBossHp_P;
			UIHPBg.localPosition = new Vector3(0,-110,0);
			UIHPBg.localEulerAngles = new Vector3(0,0,0);
			UIHPBg.localScale = new Vector3(1.4f,1.0f,1.0f);
			UIHpLabel.gameObject.SetActive(true);
			UIHpLabel.transform.parent = traBossHp_P;
			UIHpLabel.transform.localPosition = new Vector3(-35,-112,0);
			UIHpLabel.transform.localScale = new Vector3(1f,1f,1.0f);
		}

	}

	protected override void OnDestroy()
	{
		nullInstance();
	}

	public void SetMakeBossBg(){
		// Creates the background only if none exists yet. The cached CUIManager references point
		// at its landscape, portrait and root objects.
		if(m_traBossStage.FindChild(_strBossBg) == null){
			var tmpBossBg = Instantiate(m_preBossBg)as Transform;
			tmpBossBg.parent = m_traBossStage;
			SingletonNotCreate<CUIManager>.Instance.m_objBossBg_L = tmpBossBg.FindChild("BossStageBg_L").gameObject;
			SingletonNotCreate<CUIManager>.Instance.m_objBossBg_P = tmpBossBg.FindChild("BossStageBg_P").gameObject;
			SingletonNotCreate<CUIManager>.Instance.m_objBossBg = tmpBossBg.gameObject;
		}
	}
	
	public IEnumerator CorDestroy()
	{

		
		try
		{
			// The background is only deactivated, not destroyed. A later SetMakeBossBg still finds
			// it and does not create a second copy.
			var tmpObjTra = m_traBossStage.FindChild(_strBossBg);
			if(tmpObjTra != null)
				tmpObjTra.gameObject.SetActive(false);
		
			// Removes the handler that CorStart added, so orientation events stop reaching this
			// boss after teardown.
			COrientationManager.OnScreenChangeEvent -= OnScreenChange;

			m_objBlackBossEnd.SetActive (false);
			// 보스 끝
			mBossObj.SetActive(false);
			if(CBoss != null)
				CBoss.SetActive(false);
			UIHPBg.gameObject.SetActive(false);
			if(AnimalAni != null)
				Destroy(AnimalAni.gameObject);
			if(CBoss != null)
			CBoss.transform.position = m_vecBossStartPos;
			AnimalCage.gameObject.SetActive(false);
		}
		catch(System.Exception e)
		{
			Debug.LogError("devlog CBossManager CorDestroy error : " + e.Message.ToString());
		}
		yield return 0;
	}
}
