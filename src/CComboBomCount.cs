/*
 * Collects combo-bomb energy from removed blocks and lets the player spend it. setComboBomCount
 * adds energy for each block and turns each full 50 into one charge, up to three, while updating
 * the gauge. actionComboBom flies a boom sprite to a new block, gives that block a boom type equal
 * to the charge count, then resets the charges. CGameManager.isFlyComboBoom serves as a lock so
 * only one flight runs, and every exit after it is set clears it.
 */
using UnityEngine;
using System.Collections;

public class CComboBomCount : Singleton<CComboBomCount>
{
    public int ComboBomCount;
    private float CurrectComboBomEnager;
    private float MaxCombobomEnager = 50;
    
    public UISprite imgComboNoCount;
    public UISprite fillSprite;

    public UISprite[] sprKind; 

    private Transform myTran;

    private float flyStarSpeed = 15f;

    public CFlyComboBoom sprComboBoom;

    private int loopCount = 0;

    void Start()
    {
        myTran = transform;
        SetImg();
    }

    // 블럭 삭제 시 값을 세팅
    public void setComboBomCount(emBlockColors color)
    {
        // 콤보가 3개 이상이면 더이상 그리지 않는다.
        if (ComboBomCount >= 3)
            return;

        float enagerValue = 0;
        float weaponValue = 0;

        // Blocks whose colour value lies above emBlockObstacle give 3, others give 1. The combo
        // adds a bonus of 0.1 from 4 combos, 0.2 from 8, 0.4 from 12, 0.8 from 16 and 1 from 20.
        if (color > emBlockColors.emBlockObstacle)
        {
            enagerValue = 3f;
        }
        else
        {
            enagerValue = 1f;
        }

        int iComboCount = SingletonNotCreate<CGameManager>.Instance.S_numCurrectCombo;
        if (iComboCount >= 4 && iComboCount < 8)
        {
            weaponValue = 0.1f;
        }
        else if (iComboCount >= 8 && iComboCount < 12)
        {
            weaponValue = 0.2f;
        }
        else if (iComboCount >= 12 && iComboCount < 16)
        {
            weaponValue = 0.4f;
        }
        else if (iComboCount >= 16 && iComboCount < 20)
        {
            weaponValue = 0.8f;
        }
        else if (iComboCount >= 20)
        {
            weaponValue = 1f;
        }

        // 콤보에너저 계산.
        CurrectComboBomEnager += (enagerValue + weaponValue);


        // Overflow carries over: at 49.5 energy, a special block during a 9 combo adds 3.2 to
        // reach 52.7; 50 becomes one charge and 2.7 stays.
        if (CurrectComboBomEnager >= MaxCombobomEnager)
        {
            fillSprite.fillAmount = 1;
            CurrectComboBomEnager -= MaxCombobomEnager;
            ComboBomCount++;
            SetImg();
        }

        // The gauge shows the part still missing, so 2.7 of 50 sets fillAmount to 0.946.
        fillSprite.fillAmount = 1f - (float)(CurrectComboBomEnager / MaxCombobomEnager);
    }



    public IEnumerator actionComboBom()
    {
        if (SingletonNotCreate<CStageManger>.Instance.isLastFXStart || SingletonNotCreate<CGameManager>.Instance.isClear) 
            yield break;
        if (SingletonNotCreate<CGameManager>.Instance.isFlyComboBoom == true) 
            yield break;

        if(SingletonNotCreate<CGameManager>.Instance.isTutorial && Singleton<CTutorialManager>.Instance.TutorialIndex == 3)
        {
            Singleton<CTutorialManager>.Instance.isBoomClick = true;
            Singleton<CTutorialManager>.Instance.TutorialIndex = 4;
        }

        SingletonNotCreate<CGameManager>.Instance.isFlyComboBoom = true;

        if (ComboBomCount > 0)
        {

            if (SingletonNotCreate<CGameManager>.Instance.ListNewBlockCount() == 0) {
                SingletonNotCreate<CGameManager>.Instance.isFlyComboBoom = false;
                yield break;
            }

            // The boom goes to the entry at index 3 of the new-block list. If that block already
            // carries a boom, the charges are kept and the lock is released.
            CBlock scripteBlock = SingletonNotCreate<CGameManager>.Instance.ListNewBlock[3];

            if (scripteBlock.typeFxBoom != emFxBoom.emFxBoomTypeNone) {
                SingletonNotCreate<CGameManager>.Instance.isFlyComboBoom = false;
                yield break;
            }

            sprComboBoom.fromVec = myTran.position;
            sprComboBoom.tranToVec = scripteBlock.transform;
            sprComboBoom.gameObject.SetActive(true);

            SetImg();
            yield return StartCoroutine(sprComboBoom.CorMoveFlyBoom());
            // The charge count, 1 to 3, is cast straight to emFxBoom as the block's boom type.
            scripteBlock.typeFxBoom = (emFxBoom)ComboBomCount;
            scripteBlock.SetFxBoom();
        }

        // Reached after a flight or with no charges. The count is reset, so SetImg hides every
        // kind sprite and the empty image shows.
        ComboBomCount = 0;

        if (ComboBomCount <= 0)
        {
            imgComboNoCount.gameObject.SetActive(true);
            SetImg();
            ComboBomCount = 0;
            SingletonNotCreate<CGameManager>.Instance.isFlyComboBoom = false;
            yield break;
        }

        SingletonNotCreate<CGameManager>.Instance.isFlyComboBoom = false;
        yield return 0;
    }

   

    void OnClick()
    {

        if (SingletonNotCreate<CGameManager>.Instance.isGameOverClearLock) return;
        if (SingletonNotCreate<CStageManger>.Instance.isLastFXStart || SingletonNotCreate<CGameManager>.Instance.isClear) return;
        StartCoroutine(actionComboBom());
    }

    public void SetImg()
    {
        loopCount = 0;
        foreach (UISprite obj in sprKind)
        {
            // Only the sprite at index count - 1 is shown, so with 0 charges all are hidden.
            if(ComboBomCount -1 == loopCount)
            {
                obj.gameObject.SetActive(true);
            }
            else
            {
                obj.gameObject.SetActive(false);
            }
            loopCount++;
        }
    }
}
