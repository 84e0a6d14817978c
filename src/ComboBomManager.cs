/*
 * Fills a mana meter as blocks are counted and, when it is full, grants one bomb charge that the
 * player can fire at a queued block. setComboBomCount adds energy by block colour. Reaching 50
 * turns the energy into a charge and shows the buttons, and no more energy is added while a charge
 * is held. OnClickAction runs actionComboBom, which flies a bomb sprite to the fourth entry of
 * CGameManager's new-block list and gives that block an up-down effect. The energy lives behind a
 * handle that CorStart creates and that CorDestroy or OnDestroy releases, so CorStart must run
 * before the energy property is used.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ComboBomManager : Singleton<ComboBomManager> {
	public CFlyComboBoom sprComboBoom = null;
	public UISprite m_sprNMana_P = null;
	public UISprite m_sprNMana_L = null;
	public GameObject m_objButton_P = null;
	public GameObject m_objButton_L = null;
	public GameObject m_objLock_P = null;
	public GameObject m_objLock_L = null;
	[HideInInspector]
	public int m_nComboBomCount = 0;
	/// <summary>
	/// Handle passed to CNmssSvWrapper, not the energy value itself. Read and write energy through
	/// S_fCurrectComboBomEnager.
	/// </summary>
	long _fCurrectComboBomEnager = 0;
	float _fMaxCombobomEnager = 50f;
	GameObject[] flyItem;
	public float S_fCurrectComboBomEnager{
		get{
			return NMSSSV.CNmssSvWrapper.getfvl(_fCurrectComboBomEnager);
		}
		set{
			NMSSSV.CNmssSvWrapper.setfvl(_fCurrectComboBomEnager,value);
		}
	}
	protected override void OnDestroy(){
		Release_SecureVar();
	}
	void Init_SecureVar(){
		_fCurrectComboBomEnager = NMSSSV.CNmssSvWrapper.ctsvar (6);
	}
	public void Release_SecureVar(){ 
		NMSSSV.CNmssSvWrapper.rlsvar(_fCurrectComboBomEnager);	
	}
	/// <summary>
	/// SetImg clears the meter fill before InitCostumeMana may refill it from the costume, so this
	/// order leaves the costume's starting mana visible.
	/// </summary>
	public IEnumerator CorStart(){
		_fCurrectComboBomEnager = 0;
		Init_SecureVar ();
		m_nComboBomCount = 0;
		SetImg();
		InitCostumeMana();
		yield return 0;
	}
	public IEnumerator CorDestroy(){
		Release_SecureVar();
		yield return 0;
	}
	/// <summary>
	/// Episodes up to nNotFxEp show the lock. The same limit stops charging in setComboBomCount and
	/// costume mana in InitCostumeMana.
	/// </summary>
	public void ShowLockImg(){
		if(SingletonNotCreate<CStageManger>.Instance.m_NowEpNum <= SingletonNotCreate<CGameManager>.Instance.nNotFxEp){
			m_objLock_L.SetActive(true);
			m_objLock_P.SetActive(true);
		}else{
			m_objLock_L.SetActive(false);
			m_objLock_P.SetActive(false);
		}
	}

	public void SetTutorialUseFx(){
		m_nComboBomCount = 1;
		SetImg();
	}
	/// <summary>
	/// Colours above emBlockColors_Back add 3, others add 1. Example: energy 48 plus 3 is 51, so 1
	/// carries over, the charge count becomes 1 and the meter shows full. The carried energy is
	/// cleared when the bomb is fired.
	/// </summary>
	public void setComboBomCount(emBlockColors color){
		if(m_nComboBomCount >=1 || SingletonNotCreate<CStageManger>.Instance.m_NowEpNum <= SingletonNotCreate<CGameManager>.Instance.nNotFxEp){
			return;
		}
		float fMoveManaValue = 0;
		float curMana = 0;
		
		if(color > emBlockColors.emBlockColors_Back){
			fMoveManaValue = 3;
		}else{
			fMoveManaValue = 1;
		}
		
		S_fCurrectComboBomEnager += fMoveManaValue;
		if(S_fCurrectComboBomEnager >= _fMaxCombobomEnager){
			CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.SE_Mana_FUll);
			StartCoroutine(CorStartManaTutorial());
			// The full-mana tip shows only below stage 20 and only when the stored tutorial value
			// is 1.
			if(SingletonNotCreate<CStageManger>.Instance.stageNum < 20 
			   && CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.keyTutorialManaFirst,0) == 1){
				SingletonNotCreate<CToastManager>.Instance.ShowTip(CToastManager.emToastType.emToastTypeManaFull,CToastManager.emToastPos.emToastPosBottom,3);
			}
			S_fCurrectComboBomEnager -= _fMaxCombobomEnager;
			m_nComboBomCount++;
			Singleton<CGameCenterManager>.Instance.Check_AchManaFullGet1SeroMagicBlock();
			SetImg();
		}else{
			curMana = S_fCurrectComboBomEnager / _fMaxCombobomEnager;
			m_sprNMana_P.fillAmount = curMana;
			m_sprNMana_L.fillAmount = curMana;
		}
	}
	
	/// <summary>
	/// fManaProperties is a percentage of full energy. Example: 20 gives 0.2 × 50 = 10 energy and a
	/// 0.2 fill.
	/// </summary>
	void InitCostumeMana(){
		if(SingletonNotCreate<CStageManger>.Instance.m_NowEpNum <= SingletonNotCreate<CGameManager>.Instance.nNotFxEp){
			return;
		}
		
		CFileManger.mcd_CostumeData data = SingletonNotCreate<CFileManger>.Instance.GetCurrentCostumeData();
		if(data == null){
			return;
		}
		
		float fValue = data.fManaProperties*0.01f * _fMaxCombobomEnager;
		S_fCurrectComboBomEnager = fValue;
		float curMana = S_fCurrectComboBomEnager / _fMaxCombobomEnager;
		
		m_sprNMana_P.fillAmount = curMana;
		m_sprNMana_L.fillAmount = curMana;
	}
	/// <summary>
	/// Polls every 0.1 s for active objects with the fly-star tag. It stops when none are active or
	/// after 21 waits, about 2.1 s.
	/// </summary>
	IEnumerator CorStartManaTutorial(){
		int countFlyItemFlyNum = 0;
		int nCount = 0;
		while(true){
			countFlyItemFlyNum = 0;
			flyItem = GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagflystarmission);
			foreach(GameObject tmp in flyItem){
				if(tmp == null){
					continue;
				}
				if(tmp.activeSelf == false){
					continue;
				}
				countFlyItemFlyNum ++;
			}
			if(countFlyItemFlyNum == 0){
				break;
				
			}
			
			if(nCount > 20){
				break;
			}
			yield return new WaitForSeconds(0.1f);
			nCount++;
		}
		flyItem = null;
	}
	/// <summary>
	/// isClckOk returns true when firing must be blocked, so a true result means no action.
	/// </summary>
	public void OnClickAction(){
		if(isClckOk()){
			return;
		}
		StartCoroutine(actionComboBom());
	}
	
	/// <summary>
	/// isFlyComboBoom stops a second bomb from starting while one is in flight. Each exit path
	/// clears it again. During the item tutorial the click only moves the tutorial forward, except
	/// on stage 16.
	/// </summary>
	IEnumerator actionComboBom(){
		if(SingletonNotCreate<CGameManager>.Instance.isFlyComboBoom){
			yield break;
		}
		if(SingletonNotCreate<CUIButtonExit>.Instance.isTutorialItemStart){
			Singleton<CTutorialManager>.Instance.isNext = true;
			if(SingletonNotCreate<CStageManger>.Instance.stageNum != 16){
				yield break;
			}
		}

		SingletonNotCreate<CGameManager>.Instance.isFlyComboBoom = true;
		if(m_nComboBomCount >0){
			if(SingletonNotCreate<CGameManager>.Instance.ListNewBlockCount() < 4){
				SingletonNotCreate<CGameManager>.Instance.isFlyComboBoom = false;
				yield break;
			}
			// The bomb always targets ListNewBlock[3]; the count check above guarantees
			// four entries.
			CBlock scripteBlock =  SingletonNotCreate<CGameManager>.Instance.ListNewBlock[3];
			// The target must have no effect yet and must be waiting. Otherwise the charge is kept
			// and nothing fires.
			if(scripteBlock.typeFxBoom !=  emFxBoom.emFxBoom_None ||
			   scripteBlock.State != emBlockState.emBlockState_stayWait){
				SingletonNotCreate<CGameManager>.Instance.isFlyComboBoom = false;
				yield break;
			}
			
			// The charge and energy are spent before the flight, so the meter empties as the bomb
			// leaves.
			m_nComboBomCount = 0;
			S_fCurrectComboBomEnager =0;
			SetImg();
			
			if(SingletonNotCreate<CUIManager>.Instance.isLandscapeMode){
				sprComboBoom.fromVec = SingletonNotCreate<CUIManager>.Instance.traPosCBB_L.position;
			}else{
				sprComboBoom.fromVec = SingletonNotCreate<CUIManager>.Instance.traPosCBB_P.position;
			}
			sprComboBoom.tranToVec = scripteBlock.transform;
			SingletonNotCreate<CGameCatManager>.Instance.Change_CatAni(Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Magic);
			sprComboBoom.gameObject.SetActive(true);
			// The effect type is set before the flight, so the block no longer passes the
			// no-effect check. SetFxBoom applies it only after the bomb arrives.
			scripteBlock.typeFxBoom = emFxBoom.emFxBoom_upDown;
			yield return StartCoroutine(sprComboBoom.CorMoveFlyBoom());
			scripteBlock.SetFxBoom();
			Singleton<CGameCenterManager>.Instance.Check_AchiSumUseMagic();
		}
		SingletonNotCreate<CGameManager>.Instance.isFlyComboBoom = false;
		yield return 0;
	}
	
	/// <summary>
	/// True when the game is locked or over, the final effect has started, the game is cleared or
	/// not started, the tutorial is locked, or no charge is held.
	/// </summary>
	bool isClckOk(){
		if(SingletonNotCreate<CGameManager>.Instance.isGameOverClearLock ||
		    SingletonNotCreate<CStageManger>.Instance.isLastFXStart ||
		    SingletonNotCreate<CGameManager>.Instance.isClear ||
		    SingletonNotCreate<CGameManager>.Instance.isGameStart == false ||
		    SingletonNotCreate<CUIButtonExit>.Instance.isTutorialLock ||
		    m_nComboBomCount == 0 ){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// While a charge is held the meter is drawn full whatever the energy value. With no charge the
	/// fill is reset to 0, so callers that show partial energy must set the fill afterwards.
	/// </summary>
	public void SetImg(){
		if(m_nComboBomCount ==0){
			m_sprNMana_P.fillAmount = 0;
			m_sprNMana_L.fillAmount = 0;
			m_objButton_P.SetActive(false);
			m_objButton_L.SetActive(false);
		}else{
			m_sprNMana_P.fillAmount = 1;
			m_sprNMana_L.fillAmount = 1;
			m_objButton_P.SetActive(true);
			m_objButton_L.SetActive(true);
		}
	}
}
