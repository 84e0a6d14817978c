/*
 * Runs a pooled projectile that flies to a point and, on arrival, damages whichever boss
 * controller the stage pattern uses, then spawns a hit effect. StartBossDamageStar sets up the
 * sprite and Animator by skillType and color, works out the flight time and may first fan out to a
 * point on a ring; it then sets isCreated, which CorFlyAction waits on before tweening. After
 * landing, DestroyStar restores the per-flight fields and the object goes back to the
 * CBossDamageBlock pool, so fromVec, toVec, color, skillType, index and delayTime must be set
 * again before each launch.
 */
using UnityEngine;
using System.Collections;

public class CBossDamageStar : MonoBehaviour {
    public GameObject m_objEffect;
    public GameObject m_objBlock;
    public GameObject[] objStartEffect;
    public GameObject[] objEffect;

    public emFlyItemState state = emFlyItemState.emFlyItemStateIdle;

    public Vector3 toVec = Vector3.zero;
    public Vector3 fromVec = Vector3.zero;
    /// <summary>
    /// A value of -1 means the star flies straight from fromVec; 0 or more first moves it to a ring
    /// position.
    /// </summary>
    [HideInInspector]
    public int index = -1;
    public emBossDamageSkillID skillType = emBossDamageSkillID.BossActtackBall;
    public bool isStartAction = false;
    private float flyTime = 0.5f;
    [HideInInspector]
    public int Damage = 100;

    [HideInInspector]
    public Animator myAni;

    private bool isCreated = false;

    private Transform myTrans;
    /// <summary>
    /// Orientation of the last sorting setup; DestroyStar does not reset it, so a reused star
    /// redoes the sorting only when the orientation has changed.
    /// </summary>
    private ScreenOrientation _preOrientation;
    public emBlockColors color = emBlockColors.emBlockColors_Empty;
    public float delayTime = 0;
    SpriteRenderer sr;

    private Transform traOffset;

    private float _fDistans = 1.0f;
    // Use this for initialization
    void Start ()
    {
        traOffset = transform.FindChild("offset");
	}

    public void StartBossDamageStar()
    {
        StartCoroutine(CorStartBossDamageStar());
    }

    IEnumerator CorStartBossDamageStar()
    {
        myTrans = transform;
        myTrans.position = fromVec;

        sr = m_objBlock.GetComponent<SpriteRenderer>();


        if (_preOrientation != Screen.orientation)
        {
            _preOrientation = Screen.orientation;
            if (SingletonNotCreate<CUIManager>.Instance.isLandscapeMode == false)
            {
                sr.gameObject.layer = LayerMask.NameToLayer("Action");
                sr.sortingLayerName = "Loading";
                sr.sortingOrder = 6;
            }
            else
            {
                sr.gameObject.layer = LayerMask.NameToLayer("Action");
                sr.sortingLayerName = "MapLine";
                sr.sortingOrder = 5;
            }
        }

        if (skillType == emBossDamageSkillID.BossActtackBall)
        {
            myAni = GetComponent<Animator>();
            myAni.enabled = true;

            myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)CBlock.EMAniFrame.Normal);
            // color is used offset by one into SprBall, so it must be set before each start.
            sr.sprite = SingletonNotCreate<CImgManager>.Instance.SprBall[(int)color - 1];

        }
        else if (skillType == emBossDamageSkillID.BossActtackGhost)
        {
            // Ghost stars drive the Animator on the block child instead of the root, and no sprite
            // is assigned for them.
            myAni = m_objBlock.GetComponent<Animator>();
            myAni.enabled = true;
        }
        else
        {
            myAni = GetComponent<Animator>();
            myAni.enabled = true;

            myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)CBlock.EMAniFrame.Normal);
            sr.sprite = SingletonNotCreate<CImgManager>.Instance.SprBlock[(int)color - 1];
        }

        Vector3 dir = toVec - fromVec;
        float distance = dir.magnitude;

        // Flight time is 0.1 s plus 0.05 s for each multiple of moveSize (1 to 12) that the
        // distance exceeds, which caps it at 0.7 s. Example: moveSize 1 and distance 3.5 give 0.1
        // + 3 × 0.05 = 0.25 s.
        flyTime = 0.1f;
        for (int i = 1; i < 13; i++)
        {
            if (distance > (Singleton<MyGameInfo>.Instance.moveSize * i))
            {
                flyTime += 0.05f;
            }
        }

        // The index is incremented first, then the star moves _fDistans away at 36 degrees per
        // step: index 0 lands at 36 degrees, and index 2 at 108 degrees (offset about -0.31, 0.95)
        // over 0.15 s. fromVec becomes that ring point, so the flight starts there.
        if (index != -1)
        {
            float fAngle = 0f;
            //증감값을 정하기 위해 이코드 추가.
            index++;
            //다음 위치가 정해짐. 
            fAngle = 360.0f * index / 10;

            float fRad = fAngle * Mathf.Deg2Rad;


            //다음 위치.
            fromVec.x += Mathf.Cos(fRad) * _fDistans;
            fromVec.y += Mathf.Sin(fRad) * _fDistans;
          
            yield return new WaitForEndOfFrame();
            TweenPosition.Begin(gameObject, 0.05f * index, fromVec);
            yield return new WaitForSeconds(0.05f * index);

        }

        isCreated = true;

        FlyAction();
    }

    public void FlyAction()
    {
        StartCoroutine(CorFlyAction());
    }

    IEnumerator CorFlyAction()
    {
        // Flying is set before the wait, so the state already reads Flying while setup is still
        // running.
        state = emFlyItemState.emFlyItemStateFlying;

        // FlyAction can be called before setup finishes; it waits here until
        // CorStartBossDamageStar sets isCreated.
        while (!isCreated)
        {
            yield return 0;
        }

        // Target jitter of up to 0.4 in x and y, added after setup, so flyTime reflects the
        // unjittered distance.
        toVec.x += Random.Range(-0.4f, 0.4f);
        toVec.y += Random.Range(-0.4f, 0.4f);

        yield return new WaitForSeconds(delayTime);

        try
        {
            // The first star's start effect is detached from the star, so it no longer moves with
            // it.
            if (isStartAction)
            {                
                objStartEffect[(int)skillType].SetActive(true);
                objStartEffect[(int)skillType].transform.parent = null;
            }

            TweenPosition tweenMove = null;
            // Reuses the TweenPosition left on a pooled star or adds one on first use;
            // ResetToBeginning clears progress from the previous flight.
            if(gameObject.GetComponent<TweenPosition>() == null)
            {
                tweenMove = gameObject.AddComponent<TweenPosition>();
            }
            else
            {
                tweenMove = gameObject.GetComponent<TweenPosition>();
            }

            tweenMove.ResetToBeginning();
            tweenMove.from = fromVec;
            tweenMove.to = toVec;
            tweenMove.duration = flyTime;
            tweenMove.ignoreTimeScale = false;
            tweenMove.method = UITweener.Method.EaseIn;
            tweenMove.Play();
        }
        catch (System.Exception e)
        {
            Debug.LogError("devlog e : " + e.Message.ToString());
        }

        yield return new WaitForSeconds(flyTime);

        try
        {
            Transform transFly = null;
            CFly scripteFly = null;
            // HP-skill stars deal damage only when they are the start action, and play no sound or
            // effect.
            if (skillType == emBossDamageSkillID.BossActtackHP && isStartAction)
            {
                // Hide and stun patterns send damage to CmBossController; every other pattern
                // sends it to CBossController.
                if (MyGameInfo.mcd_playInfo.numBossStageType == (int)emBossPattern.emBossPattern_Hide || MyGameInfo.mcd_playInfo.numBossStageType == (int)emBossPattern.emBossPattern_stun)
                {
                    SingletonNotCreate<CmBossController>.Instance.DownHp(skillType, Damage, isStartAction);
                }
                else
                {
                    SingletonNotCreate<CBossController>.Instance.DownHp(skillType, Damage, isStartAction);
                }
            }
            else if (skillType == emBossDamageSkillID.BossActtackBlock ||
                        skillType == emBossDamageSkillID.BossActtackBall ||
                    skillType == emBossDamageSkillID.BossActtackGhost)
            {
                if(skillType == emBossDamageSkillID.BossActtackBlock)
                {
                    CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.BossBlock);
                }
                else
                {
                    CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.BossBall);
                }

                // The block sprite is hidden at impact; DestroyStar enables it again for reuse.
                sr.enabled = false;

                if (MyGameInfo.mcd_playInfo.numBossStageType == (int)emBossPattern.emBossPattern_Hide || MyGameInfo.mcd_playInfo.numBossStageType == (int)emBossPattern.emBossPattern_stun)
                {
                    SingletonNotCreate<CmBossController>.Instance.DownHp(skillType, Damage, isStartAction);
                }
                else
                {
                    SingletonNotCreate<CBossController>.Instance.DownHp(skillType, Damage, isStartAction);
                }
                GameObject objEffect = CPoolManager.Instance.Spawn(PoolType.CBossDamageBlockEffect, transform.position);
                SpriteRenderer tmpSr = objEffect.GetComponent<SpriteRenderer>();

                // Portrait draws the effect on gamehelper at order 3, landscape on MapLine at
                // order 5.
                if (SingletonNotCreate<CUIManager>.Instance.isLandscapeMode == false)
                {
                    tmpSr.gameObject.layer = LayerMask.NameToLayer("Action");
                    tmpSr.sortingLayerName = "gamehelper";
                    tmpSr.sortingOrder = 3;
                }
                else
                {
                    tmpSr.gameObject.layer = LayerMask.NameToLayer("Action");
                    tmpSr.sortingLayerName = "MapLine";
                    tmpSr.sortingOrder = 5;
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("devlog e : " + e.Message.ToString());
        }
	
		// A short pause after impact before the star is reset and pooled.
		yield return new WaitForSeconds(0.2f);
        state = emFlyItemState.emFlyItemStateDestory;
        DestroyStar();
        CPoolManager.Instance.Destroy(PoolType.CBossDamageBlock, gameObject); 
    }

    /// <summary>
    /// Puts the per-flight fields back to their defaults so the pooled object starts clean on its
    /// next use.
    /// </summary>
    void DestroyStar()
    {
        TweenPosition tweenMove = null;

        if (gameObject.GetComponent<TweenPosition>() == null)
        {
            tweenMove = gameObject.AddComponent<TweenPosition>();
        }
        else
        {
            tweenMove = gameObject.GetComponent<TweenPosition>();
        }
        tweenMove.ResetToBeginning();

        state = emFlyItemState.emFlyItemStateIdle;
        toVec = Vector3.zero;
        fromVec = Vector3.zero;
        sr = m_objBlock.GetComponent<SpriteRenderer>();
        sr.enabled = true;
        // Ghost stars switch off the block Animator that was enabled for them; the others set
        // their Animator back to the Empty frame.
        if (skillType == emBossDamageSkillID.BossActtackGhost)
        {
            myAni.enabled = false;
        }
        else
        {
            myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)CBlock.EMAniFrame.Empty);
        }
        traOffset.rotation = Quaternion.Euler(Vector3.zero);
        isStartAction = false;
        index = -1;
        delayTime = 0;
        isCreated = false;
        myTrans = null;
        color = emBlockColors.emBlockColors_Empty;
        skillType = emBossDamageSkillID.BossActtackBall;
    }
	
}
