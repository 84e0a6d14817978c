/*
 * A honey layer on a board slot, with hit points and optionally a bear inside. SetXY turns the
 * world position into a grid cell and updates the slot manager. SetImg picks the sprite for the
 * current hp and starts the bear's idle loop. StartDestory removes one hp per hit and spawns a
 * fragment and score popup. On the last hit it removes the slot data, frees the covered block or
 * counts the bear mission, then destroys itself. emState keeps overlapping hits from stacking.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine;
using Spine.Unity;
using Spine.Unity.Modules;

public class CHoneyBlock : CSlotBase
{

    /// <summary>
    /// Indexes sprHoney as hp - 1, so hp 1 uses the first sprite; at 0 or below SetImg does
    /// nothing.
    /// </summary>
    public int hp = -1;
    public emLayerState emState;

    public SpriteRenderer m_srHoneyBlock;
    public SkeletonAnimation m_skaHoneyBear;


    public CBlock m_scrInBlock;

    public bool m_bBear;
    public emFxBoom typeFxBoom;
    public emBearAniType m_emBearAniType;
    public GameObject preFragment;

    /// <summary>
    /// SetImg always plays index 0 on a loop.
    /// </summary>
    public static string[] strAniName_one =
        {
        "i_idle",
        "i_help"
        };



    public override void StopAllCoroutinesThis()
    {
    }


    /// <summary>
    /// Grid cell from world position. With size s, x = start.x + 2s gives column 2. Y is negated
    /// because rows count downward, so y = start.y - 3s gives row 3. The previous cell and world
    /// position are kept first.
    /// </summary>
    public override void SetXY()
    {
        if (myTrans == null)
        {
            myTrans = transform;
        }

        m_fBeforeX = myTrans.position.x;
        m_fBeforeY = myTrans.position.y;

        int x = (int)Mathf.Round((myTrans.position.x - SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.x) / SingletonNotCreate<CGameManager>.Instance.BlockMoveSize);
        int y = (int)Mathf.Round((myTrans.position.y - SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.y) / SingletonNotCreate<CGameManager>.Instance.BlockMoveSize * -1);

        m_beforeX = m_nX;
        m_beforeY = m_nY;

        m_nX = x;
        m_nY = y;

        // In stage type 2, columns at or past m_nBaseX are drawn at half alpha with the bear
        // hidden; other columns are drawn fully with the bear shown.
        if (MyGameInfo.mcd_playInfo.m_nNewStageType == 2)
        {
            if (m_nX >= MyGameInfo.mcd_playInfo.m_nBaseX)
            {
                m_srHoneyBlock.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
                m_skaHoneyBear.gameObject.SetActive(false);
            }
            else
            {
                m_srHoneyBlock.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                m_skaHoneyBear.gameObject.SetActive(true);
            }
        }
        SingletonNotCreate<CSlotManager>.Instance.ChageDataSlotBase(this);
    }

    void Awake()
    {
        this.myTrans = this.transform;
        // Set in Awake so the slot type is known before Start registers the cell.
        m_emSlotType = emSlotType.emSlotTypeCHoneyBlock;
    }

    void Start()
    {
        SetImg();
        SetXY();
    }

    void OnDestroy()
    {
        if (m_skaHoneyBear != null)
        {
            // Drops the skeleton asset reference when the block is destroyed.
            m_skaHoneyBear.skeletonDataAsset = null;
            m_skaHoneyBear = null;
        }
    }

    public void SetImg()
    {
        if (hp - 1 < 0)
        {
            return;
        }

        m_srHoneyBlock.sprite = SingletonNotCreate<CImgManager>.Instance.sprHoney[hp - 1];


        if (m_bBear)
        {
            m_skaHoneyBear.gameObject.SetActive(true);
            m_skaHoneyBear.skeletonDataAsset = SingletonNotCreate<CImgManager>.Instance.m_skdAssetDataSpineBear;
            // The skeleton is reset after its asset is assigned, then track 0 is cleared before
            // the idle loop starts.
            m_skaHoneyBear.Reset();
            m_skaHoneyBear.state.ClearTrack(0);

            int nType = 0;
            m_emBearAniType = emBearAniType.emBearTypeIdle1;

            m_skaHoneyBear.state.SetAnimation(0, strAniName_one[nType], true);
        }
    }


    /// <summary>
    /// 깨는
    /// </summary>
    /// <param name="emType"></param>
    public void StartDestory(emBlockDestoryType emType)
    {
        StartCoroutine(CorStartDestory(emType));
    }

    IEnumerator CorStartDestory(emBlockDestoryType emType)
    {
        typeFxBoom = emFxBoom.emFxBoom_none;
        // A normal match only lands while the block is Idle; other destroy types can also hit
        // during HpDowning. Nothing lands once Destroying.
        if ((emState != emLayerState.emLayerState_Idle && emType == emBlockDestoryType.EmNormalTypeMatch) || emState == emLayerState.emLayerState_Destorying)
        {
            yield break;
        }

        // Hits in columns the slot manager reports out of range are ignored.
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeX(m_nX))
        {
            yield break;
        }

        hp--;
        // Stays HpDowning until the end of this pass, so normal matches in between are rejected.
        emState = emLayerState.emLayerState_HpDowning;
        
        GameObject objFragment = CPoolManager.Instance.Spawn(PoolType.CFragment, transform.position);
        objFragment.transform.position = transform.position;
        objFragment.transform.parent = ObjectPoolsInitializers.Instance.traLayerPool;
        CFragment scripteFragment = objFragment.GetComponent<CFragment>();
        scripteFragment.emType = emFragmentType.emFragmentType_Honey;
        scripteFragment.Initialization();

        int nAddScore = 0;
        if (hp <= 0)//no hp
        {

            // Destroying blocks every later hit; the 0.13 s wait lets the fragment play first.
            emState = emLayerState.emLayerState_Destorying;
            yield return new WaitForSeconds(0.13f);
            nAddScore = Singleton<MyGameInfo>.Instance.m_nScoreInfoDestroyHoneyBlockStep;
            // A bear counts only when the honey-block mission is active. It adds bonus score and
            // decrements the remaining count, which is shown clamped at 0. The next bear animation
            // type is passed to the mission label.
            if (m_bBear && SingletonNotCreate<CGameManager>.Instance.IsThisMisson(emMissonType.emMissonType_HoneyBlock))
            {
                nAddScore += Singleton<MyGameInfo>.Instance.m_nScoreInfoMissionHoneyBear;


                int tmpNum = --MyGameInfo.mcd_playInfo.m_nMissionHoneyGom;
                SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(SingletonNotCreate<CGameManager>.Instance.ThisMissonNum(emMissonType.emMissonType_HoneyBlock), string.Empty + (tmpNum <= 0 ? 0 : tmpNum), getCenterPos(), emBlockColors.emBlockColors_Empty,
                    emBearType.emBearType1x1, (emBearAniType)((int)m_emBearAniType + 1));
            }



            // The popup and score-bar update run only when the UI and bar exist and the score is
            // positive. The bar update is awaited before cleanup.
            if (SingletonNotCreate<CUIManager>.Instance != null && SingletonNotCreate<CUIManager>.Instance.curretTranScorBar != null && nAddScore > 0)
            {
                GameObject objScore = CPoolManager.Instance.Spawn(PoolType.BlockScore, Singleton<MyUtil>.Instance.GetPosMainCamToUICam(getCenterPos()));
                objScore.GetComponent<CBlockScore>().Play(objScore.transform.position, nAddScore.ToString(), emBlockColors.emBlockColors_PINK);
                yield return StartCoroutine(SingletonNotCreate<CUIManager>.Instance.curretTranScorBar.CorMyUpdateScoreBar(getCenterPos(), nAddScore));
            }


            SingletonNotCreate<CSlotManager>.Instance.RemoveDataSlotBase(this);
            // A block without a bear that covers a block releases it: the slot's honey reference
            // is cleared, the block's collider is re-enabled, and StayLoop is called.
            if (!m_bBear)
            {
                if (m_scrInBlock != null)
                {
                    m_scrInBlock.m_scrSlot.m_scrHoneyBlock = null;
                    m_scrInBlock.myBox2d.enabled = true;
                    m_scrInBlock.StayLoop();


                }

            }

            if (SingletonNotCreate<CGameManager>.Instance.IsThisMisson(emMissonType.emMissonType_Bear))
            {
                // Flags the bear controller for an escape check this turn when the bear mission is
                // active.
                SingletonNotCreate<CGameManager>.Instance.m_scrBearController.m_bThisTurnEscapeCheck = true;
            }
            CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.SE_honeyblock_crush);
            Destroy(gameObject);
            yield break;
        }
        // Partial-hit score uses the hp before the hit: going from 3 to 2 scores step × 3.
        nAddScore = Singleton<MyGameInfo>.Instance.m_nScoreInfoDestroyHoneyBlockStep*(hp +1);
        if (SingletonNotCreate<CUIManager>.Instance != null && SingletonNotCreate<CUIManager>.Instance.curretTranScorBar != null && nAddScore > 0)
        {
            GameObject objScore = CPoolManager.Instance.Spawn(PoolType.BlockScore, Singleton<MyUtil>.Instance.GetPosMainCamToUICam(getCenterPos()));
            objScore.GetComponent<CBlockScore>().Play(objScore.transform.position, nAddScore.ToString(), emBlockColors.emBlockColors_PINK);
            yield return StartCoroutine(SingletonNotCreate<CUIManager>.Instance.curretTranScorBar.CorMyUpdateScoreBar(getCenterPos(), nAddScore));
        }
        // Refreshes the sprite for the lowered hp.
        m_bSelectBtTaget = false;
        SetImg();
        yield return new WaitForSeconds(0.1f);
        // Returns to Idle only if no other code changed the state during the waits.
        if (emState == emLayerState.emLayerState_HpDowning)
        {
            emState = emLayerState.emLayerState_Idle;
        }
    }

}
