/*
 * Drives a rainbow block's animation and its turn-count digit sprite. CorStartAni sets the
 * animator state to 1, waits 0.3 s, sets it back to 0 and shows the turn digit. enableFalseSrs
 * hides the block once, removes it from the stage's rainbow list and, during the rainbow mission,
 * lowers the remaining count and updates the mission label.
 */
using System;
using System.Collections;
using UnityEngine;

public class CRainBowBlock : MonoBehaviour
{
    private Animator MyAnimator;
    private Transform MyTrans;
    private SpriteRenderer srSprLabelTurn;
    private SpriteRenderer srMy;
    private int m_nMaxTurn;
    private String strSprLabelTurn = "sprLabelTurn";
    public Sprite[] sprImgNum;
    private bool isDestroy;

    void Awake()
    {
        MyTrans = transform;
        MyAnimator = GetComponent<Animator>();
        // Needs a child named "sprLabelTurn" with a SpriteRenderer.
        srSprLabelTurn = MyTrans.FindChild(strSprLabelTurn).GetComponent<SpriteRenderer>();
        srMy = transform.GetComponent<SpriteRenderer>();
    }

    void Start()
    {
        MyTrans.localPosition = Vector3.zero;
    }

    public IEnumerator CorStartAni(int MaxTurn)
    {
        m_nMaxTurn = MaxTurn;
        // 장난감 애니매이션 구현.
        MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState,1);
        yield return new WaitForSeconds(0.3f);
        MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState,0);
        // sprImgNum is indexed by turn count, so the turn must be a valid index into that array.
        srSprLabelTurn.sprite = sprImgNum[MaxTurn];
    }

    public void StopAni()
    {
        // 계속 정지 시켜야함.
        MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState,0);
        srSprLabelTurn.sprite = sprImgNum[m_nMaxTurn];
    }

    public void enableFalseSrs(CBlock block)
    {
        // The flag makes later calls do nothing, so one block never lowers the mission count
        // twice.
        if (isDestroy)
            return;
        isDestroy = true;
        srMy.enabled = false;
        srSprLabelTurn.enabled = false;
        SingletonNotCreate<CStageManger>.Instance.listRainbowBlocks.Remove(block);
        if (SingletonNotCreate<CGameManager>.Instance.IsThisMisson(emMissonType.emMissonType_RainBow_Destory))
        {
            // Lowers counter slot 14 by one. The label shows that value clamped to 0, so a stored
            // 1 becomes 0 and a stored 0 becomes −1 but still shows 0.
            int rainbowCount = MyGameInfo.mcd_playInfo.S_GetDeleteBlock(14) - 1;
            MyGameInfo.mcd_playInfo.S_SetDeleteBlock(14,rainbowCount);
            int leftrainbow = rainbowCount;
            leftrainbow = leftrainbow <= 0 ? 0 : leftrainbow;
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(SingletonNotCreate<CGameManager>.Instance.ThisMissonNum(emMissonType.emMissonType_RainBow_Destory),
                "" + leftrainbow, transform.position);
        }
    }

    public void SetLabelImg(int currentTurn)
    {
        srSprLabelTurn.sprite = sprImgNum[currentTurn];
    }
}
