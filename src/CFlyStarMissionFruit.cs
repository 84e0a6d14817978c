/*
 * Shows either a fruit sprite or a Spine bear animation at fromVec, holds it briefly, then tweens
 * it to a mission info UI slot and spawns a pooled star effect there. Callers set fromVec and
 * optionally m_fDelayTime, call Init or InitBear, then Fly. InitBear adds a size-dependent offset
 * to fromVec, so fromVec must already be set when it runs. After the flight CorFly resets scale,
 * positions, skeleton assets and animator state, and returns the object to the MissionStarFruit
 * pool for reuse.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class CFlyStarMissionFruit : MonoBehaviour
{
	
	#region SkeletonAnimation
	public SkeletonAnimation				m_skaAniBear;
	public SkeletonAnimation				m_skaAniBearEffect;
	/// <summary>
	/// Scaled per bear size in InitBear and put back to one after the flight; the effect skeleton
	/// is reparented under it at the end of CorFly.
	/// </summary>
	public Transform						traOffset;
	#endregion
	
	#region Sprite
	public SpriteRenderer					sprMySprite;
	#endregion
	
	#region Float
	/// <summary>
	/// Extra wait added after the base hold time and before the flight; zero or negative adds
	/// nothing.
	/// </summary>
	[HideInInspector]
	public float 							m_fDelayTime;
	
	#endregion
	
	#region TweenPosition
	private TweenPosition _tpMissionStar;
	#endregion
	
	/// <summary>
	/// Set in Awake; CorFly polls it so the cached tween and animator are never used before they
	/// exist.
	/// </summary>
	private bool							isCreated 				= false;

	private SpriteRenderer[]				m_srS;
	private Animator						_aniThis;
	
	#region Vector3
	/// <summary>
	/// Start of the flight; InitBear adds to it rather than assigning, and CorFly clears it to zero
	/// afterwards.
	/// </summary>
	[HideInInspector]
	public Vector3 fromVec    				= Vector3.zero;
	/// <summary>
	/// CorFly adds the converted UI position with +=, so it is zeroed in Init, InitBear and after
	/// each flight to stop targets accumulating.
	/// </summary>
	[HideInInspector]
	public Vector3 toVec      				= Vector3.zero;
	#endregion
	
	/// <summary>
	/// Chooses a 1 s or 0.5 s hold before the flight, and whether the bear start animation plays at
	/// the end.
	/// </summary>
	private bool							bBearFly				= false;

	#region string
	private string							_strBearEffectAniName 	= "effect";
	#endregion
	/// <summary>
	/// Fruit sprite is indexed by block colour; colour 11 alone gets a local offset of (-0.72,
	/// 1.44), and every other colour stays at the world origin.
	/// </summary>
	public void Init(int _blockColor)
	{
		bBearFly = false;
		sprMySprite.sprite = SingletonNotCreate<CImgManager>.Instance.sprFruitImg[_blockColor];

		toVec = Vector3.zero;
		sprMySprite.transform.position = Vector3.zero;

		if(_blockColor == 11)
		{
			sprMySprite.transform.localPosition = new Vector3(-0.72f, 1.44f, 0);
		}
	}
	/// <summary>
	/// Each case picks a scale, an offset added to fromVec, an animation-name array indexed by
	/// anitype, and a bear sound index. For example, 1x2 adds (0.36, -0.72), uses strAniName_P and
	/// sound slot 1. 2x4 and 4x2 keep scale one. An unmatched type leaves ani_name null.
	/// </summary>
	public void InitBear(emBearType type, emBearAniType anitype)
	{
		bBearFly = true;
		toVec = Vector3.zero;



		// Clearing the sprite leaves only the Spine bear visible.
		sprMySprite.sprite = null;

		var scale = Vector3.one;
		string ani_name = null;

		switch(type)
		{
		case emBearType.emBearType1x1:
			scale = new Vector3(0.5f, 0.5f, 0);
			fromVec += new Vector3(0.36f, -0.36f, 0);
			
			ani_name = CBear.strAniName_one[(int)anitype];
			
			CGameSoundManager.instance.PlayOneShotBear(SingletonNotCreate<CImgManager>.Instance.m_nSoundIndexToBearCurrent[2]);
			
			break;
		case emBearType.emBearType1x2:
			scale = new Vector3(0.5f, 0.5f, 0);
			fromVec += new Vector3(0.36f, -0.72f, 0);
			
			ani_name = CBear.strAniName_P[(int)anitype];
			
			CGameSoundManager.instance.PlayOneShotBear(SingletonNotCreate<CImgManager>.Instance.m_nSoundIndexToBearCurrent[1]);
			
			break;
		case emBearType.emBearType2x1:
			scale = new Vector3(0.5f, 0.5f, 0);
			fromVec += new Vector3(0.36f, -0.72f, 0);

			ani_name = CBear.strAniName_L[(int)anitype];

			CGameSoundManager.instance.PlayOneShotBear(SingletonNotCreate<CImgManager>.Instance.m_nSoundIndexToBearCurrent[0]);
			
			break;
		case emBearType.emBearType2x4:
			fromVec += new Vector3(0.72f, -1.44f, 0);
			
			ani_name = CBear.strAniName_P[(int)anitype];
			
			CGameSoundManager.instance.PlayOneShotBear(SingletonNotCreate<CImgManager>.Instance.m_nSoundIndexToBearCurrent[1]);
			
			break;
		case emBearType.emBearType4x2:
			fromVec += new Vector3(0.72f, -1.44f, 0);
			
			ani_name = CBear.strAniName_L[(int)anitype];
			
			CGameSoundManager.instance.PlayOneShotBear(SingletonNotCreate<CImgManager>.Instance.m_nSoundIndexToBearCurrent[0]);
			
			break;
		case emBearType.emBearType3x6:
			scale = new Vector3(1.5f, 1.5f, 0);
			fromVec += new Vector3(1.08f, -2.16f, 0);
			
			ani_name = CBear.strAniName_P[(int)anitype];
			
			CGameSoundManager.instance.PlayOneShotBear(SingletonNotCreate<CImgManager>.Instance.m_nSoundIndexToBearCurrent[1]);
			
			break;
		case emBearType.emBearType6x3:
			scale = new Vector3(1.5f, 1.5f, 0);
			fromVec += new Vector3(2f, -2.16f, 0);
			
			ani_name = CBear.strAniName_L[(int)anitype];
			
			CGameSoundManager.instance.PlayOneShotBear(SingletonNotCreate<CImgManager>.Instance.m_nSoundIndexToBearCurrent[0]);
			
			break;
		}
	
		traOffset.localScale = scale;

		m_skaAniBear.gameObject.SetActive(true);
		m_skaAniBear.skeletonDataAsset = SingletonNotCreate<CImgManager>.Instance.m_skdAssetDataSpineBear;
		// Reset rebuilds the skeleton from the newly assigned data asset, and clearing track 0
		// drops any animation left from a previous pooled use.
		m_skaAniBear.Reset();
		m_skaAniBear.state.ClearTrack(0);
		m_skaAniBear.state.SetAnimation(0, ani_name, false);


		m_skaAniBearEffect.gameObject.SetActive(true);
		m_skaAniBearEffect.skeletonDataAsset = SingletonNotCreate<CImgManager>.Instance.m_skdAssetDataSpineBearEffect;
		m_skaAniBearEffect.Reset();
		m_skaAniBearEffect.state.ClearTrack(0);
		m_skaAniBearEffect.state.SetAnimation(0, _strBearEffectAniName, false);
	}
	
	void Awake()
	{
		_tpMissionStar 		= GetComponent<TweenPosition>();
		
		m_srS 				= GetComponentsInChildren<SpriteRenderer>();
		
		_aniThis 			= GetComponent<Animator>();
		
		isCreated = true;
	}
	
	public void Fly(int missonIndex)
	{
		StartCoroutine(CorFly(missonIndex));
	}
	
	public IEnumerator CorFly(int missonIndex)
	{
		// Polls once per frame until Awake has run.
		while(!isCreated)
			yield return 0;
		
		transform.position = fromVec;

		_aniThis.enabled = true;
		
		// 한프레임 휴식.
		yield return new WaitForEndOfFrame();
		
		sprMySprite.enabled = true;

		// The animator state integer moves from 1 (hold) to 2 (flight) to 0 (idle) over the
		// coroutine.
		_aniThis.SetInteger(Singleton<MyGameInfo>.Instance.aniState, 1); 
			
			
			
		// Unparented so the effect stays where it is while this object moves; it is reattached
		// under traOffset at the end.
		m_skaAniBearEffect.transform.parent = null;

		if(bBearFly)
		{
			yield return new WaitForSeconds(1f);
		}
		else
		{
			yield return new WaitForSeconds(0.5f);
		}
		
		if(m_fDelayTime > 0)
		{
			yield return new WaitForSeconds(m_fDelayTime);
		}
	
		_aniThis.SetInteger(Singleton<MyGameInfo>.Instance.aniState, 2); 
		
		// 날라가는 방법 1, Tween을 이용
		_tpMissionStar.from = fromVec;
		_tpMissionStar.ResetToBeginning();
		_aniThis.enabled = true;

		// The target slot comes from the landscape or portrait mission array indexed by
		// missonIndex, converted from UI-camera to main-camera space.
		if(SingletonNotCreate<CUIManager>.Instance.isLandscapeMode)
		{
			toVec += Singleton<MyUtil>.Instance.GetPosUICamToMainCam(SingletonNotCreate<CUIManager>.Instance.m_scrMissonInfo_L[missonIndex].transform.position);
		}
		else
		{
			toVec += Singleton<MyUtil>.Instance.GetPosUICamToMainCam(SingletonNotCreate<CUIManager>.Instance.m_scrMissonInfo_P[missonIndex].transform.position);
		}
		
		_tpMissionStar.to = toVec;
		_tpMissionStar.duration = 0.6f;
		_tpMissionStar.ignoreTimeScale = false;
		_tpMissionStar.method = UITweener.Method.EaseIn;


		_tpMissionStar.PlayForward();
		
		// Waits 0.6 + 0.05 = 0.65 s so the tween has finished before the sound and effect.
		yield return new WaitForSeconds(_tpMissionStar.duration + 0.05f);
		
		CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.Star_Mission);
		
		_tpMissionStar.to = Vector3.zero;
		_tpMissionStar.from = Vector3.zero;
		
		
		//Creat Effect
		var tmpEffect = CPoolManager.Instance.Spawn(PoolType.MissionStarEffect, toVec);
		// The effect is only configured when the pool returned an object.
		if(tmpEffect != null)
		{
			var scrTmp =tmpEffect.GetComponent<CFlyStarMissionEffect>();
			
			scrTmp.toVec = toVec;
			
			scrTmp.StartEffect();
		}
		toVec = Vector3.zero;
		
		traOffset.localScale = Vector3.one;
		fromVec = Vector3.zero;
		sprMySprite.transform.position = Vector3.zero;
		sprMySprite.transform.localPosition = Vector3.zero;
	
		// The bear gets 0.1 s to start its closing animation before its data asset is cleared.
		if(bBearFly)
		{
			m_skaAniBear.state.SetAnimation(0, CBear.strAniNameStart, false);
			
			yield return new WaitForSeconds(0.1f);
		}

		m_skaAniBear.skeletonDataAsset = null;
		m_skaAniBearEffect.skeletonDataAsset = null;
		
		m_skaAniBearEffect.transform.parent = traOffset;
		m_skaAniBearEffect.transform.localPosition = new Vector3(0f, -0.72f, 0f);
		m_skaAniBear.gameObject.SetActive(false);
		_aniThis.SetInteger(Singleton<MyGameInfo>.Instance.aniState, 0); 
		_aniThis.enabled = false;

		bBearFly = false;
		
		sprMySprite.enabled = false;
		
		// Hands the object back to the pool; fresh Init/InitBear and fromVec are needed before the
		// next Fly.
		CPoolManager.Instance.Destroy(PoolType.MissionStarFruit, gameObject);
	}
}
