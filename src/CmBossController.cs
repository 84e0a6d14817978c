/*
 * Drives a single Spine-animated boss on a block board: it spawns the boss skeleton from a bundle,
 * keeps its HP and HP bar, picks attack, hit, idle and death clips by remaining health, and
 * launches the boss's skill at board blocks. CorStart must run first, after nBossType is set,
 * because it fills AniBoss, strAniName and the skill start slot that later calls read, and it sets
 * isCreated, which CorSetAni waits on. Damage enters through DownHp, which lowers HP, refreshes
 * the bar and plays a hit. SetAction refills the turn counter and plays an attack, whose clip
 * starts FireSkill and then FireProjectile. The turn counter lives behind the NMSSSV wrapper, so
 * its key is created in Init_SecureVar and released in OnDestroy or CorDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;

public class CmBossController : SingletonNotCreate<CmBossController>
{
    /// <summary>
    /// Animation names copied from the skeleton data in the skeleton's own order; every lookup
    /// indexes it with an emAniIndex value, so the skeleton must list its animations in the enum's
    /// order (entry 11 is played as idle).
    /// </summary>
    private string[] strAniName;
    [HideInInspector]
    public bool isCreated = false;

    /// <summary>
    /// The spawned boss instance, created in CorStart and destroyed by either teardown path.
    /// </summary>
    public GameObject tranBoss;
    /// <summary>
    /// Shows the rounded-up HP percentage written by UpdateUIHp.
    /// </summary>
    public UILabel labelHp;

    /// <summary>
    /// Boss kinds, numbered from 1 and interleaving normal and final versions; nBossType converts
    /// them to the 0-9 slot used for m_strBossName and transSkillStartPos.
    /// </summary>
    public enum emMBoss
    {
        emMBossFrog=0x01,
        emFinalBossFrog,
        emMBossPlerrot,
        emFinalBossPierrot,
        emMBossMud,
        emFinalBossMud,
        emMBossFlower,
        emFinalBossFlower,
        emMBossDuck,
        emFinalBossCaptain,

    };

    /// <summary>
    /// Each value is a position in strAniName, so the order here has to match the skeleton's
    /// animation list; SIZE counts the 14 entries before it.
    /// </summary>
    public enum emAniIndex
    {
        attack=0,
        attack2,
        attack3,
        beaten,
        beaten2,
        beaten3,
        boss,
        bossattack,
		bossattack2,
		bossattack3,
		death,
        idle,
		idle2,
		idle3,
		SIZE
    }

    /// <summary>
    /// The turn count is not kept in a plain field: currentTurn is the key passed to the wrapper's
    /// getnvl and setnvl, and the stored long is narrowed to int on read.
    /// </summary>
    public int S_currentTurn
    {
        get
        {
            return (int)NMSSSV.CNmssSvWrapper.getnvl(currentTurn);
        }

        set
        {
            NMSSSV.CNmssSvWrapper.setnvl(currentTurn, value);
        }
    }
   
    /// <summary>
    /// Used as the key for the wrapper calls; Init_SecureVar replaces the starting 4 with the value
    /// from ctsvar, so S_currentTurn should not be used before CorStart has called it.
    /// </summary>
    long currentTurn = 4;

    [SerializeField]
    private SkeletonAnimation AniBoss;
    [SerializeField]
    private SkeletonAnimation AniMuzzle;
    /// <summary>
    /// Written into S_currentTurn each time SetAction starts an attack.
    /// </summary>
    public int maxTurn = 4;
    [SerializeField]
    private emMBoss mBossType = emMBoss.emMBossFrog;
    /// <summary>
    /// Indexed by m_nBossType, so it needs at least ten entries; CorStart stores the spawned boss's
    /// first child in the active slot and projectiles start from that position.
    /// </summary>
    public Transform[] transSkillStartPos;

    private Transform muzzleTr;
    private bool isPlayingStartDelay = false;
    /// <summary>
    /// While true, CorSetAni skips the wait that sends a finished attack or other one-shot back to
    /// backIdle, leaving the last clip on the track.
    /// </summary>
    public bool isPlayingCancel = false;

    /// <summary>
    /// Write-only: stores the enum and maps it to a slot with the normal bosses in 0-4 and the
    /// finals in 5-9, matching m_strBossName. For example 2 (emFinalBossFrog) gives slot 5,
    /// "BossFrog_2". A value outside 1-10 leaves m_nBossType unchanged, so it stays -1 if never
    /// set.
    /// </summary>
    public int nBossType
    {
        set
        {
            mBossType = (emMBoss)value;

            switch (value)
            {
				//Normal Stage
                case (int)emMBoss.emMBossFrog: m_nBossType = 0; break;
                case (int)emMBoss.emMBossPlerrot: m_nBossType = 1; break;
                case (int)emMBoss.emMBossMud: m_nBossType = 2; break;
                case (int)emMBoss.emMBossFlower: m_nBossType = 3; break;
                case (int)emMBoss.emMBossDuck: m_nBossType = 4; break;

                //Final Stage
				case (int)emMBoss.emFinalBossFrog: m_nBossType = 5; break;
				case (int)emMBoss.emFinalBossPierrot: m_nBossType = 6; break;
				case (int)emMBoss.emFinalBossMud: m_nBossType = 7; break;
				case (int)emMBoss.emFinalBossFlower: m_nBossType = 8; break;
				case (int)emMBoss.emFinalBossCaptain: m_nBossType = 9; break;
            }

        }
    }

	/// <summary>
	/// Stays -1 until nBossType is assigned; CorStart, FireProjectile, OnDestroy and CorDestroy all
	/// index arrays with it.
	/// </summary>
	private int m_nBossType = -1;

	/// <summary>
	/// Bundle object names for each slot; CorStart passes the selected name to
	/// GetSpineBundleGameObject.
	/// </summary>
	private string[] m_strBossName = new string[]{
		"BossFrog",  //m_nBossType = 0;
		"BossPierrot", //m_nBossType = 1;
		"BossMud", //m_nBossType = 2;
		"BossFlower", //m_nBossType = 3;
		"BossDuck", //m_nBossType = 4;
		"BossFrog_2", //m_nBossType = 5;
		"BossPierrot_2", //m_nBossType = 6;
		"BossMud_2", //m_nBossType = 7;
		"BossFlower_2",  //m_nBossType = 8;
		"BossCaptain" //m_nBossType = 9;
	};



	public int S_hp
	{
		get
		{
			return hp;
		}
		set
		{
			hp = value;
		}
	}
	public int S_maxHp
	{
		get
		{
			return maxHp;
		}
		set
		{
			maxHp = value;
		}
	}

	/// <summary>
	/// Must run before the turn counter is read or written; the key from ctsvar is later freed by
	/// Release_SecureVar.
	/// </summary>
	private void Init_SecureVar()
	{
		currentTurn = 4;

		currentTurn = NMSSSV.CNmssSvWrapper.ctsvar(3);
	}

    /// <summary>
    /// Frees the wrapper entry for currentTurn; called from both teardown paths.
    /// </summary>
    public void Release_SecureVar()
    {
        NMSSSV.CNmssSvWrapper.rlsvar(currentTurn);
    }

	/// <summary>
	/// hp and maxHp start at -1 and are only set by CorStart for boss missions with stage type 1 or
	/// 4.
	/// </summary>
	private int hp = -1;
	private int maxHp = -1;

	/// <summary>
	/// Clip the boss returns to after a one-shot finishes. UpdateUIHp moves it to idle2 or idle3 as
	/// HP falls and a death request sets it to death; only setBackIdleIdle puts it back to idle.
	/// </summary>
	emAniIndex backIdle = emAniIndex.idle;

    emAniIndex currentState = emAniIndex.idle;
    /// <summary>
    /// Last clip started by CorSetAni or by a return to backIdle.
    /// </summary>
    emAniIndex beforAnimation = emAniIndex.idle;
    emAniIndex currentAttack = emAniIndex.attack;
    emAniIndex currentBeaten = emAniIndex.beaten;

	bool isLoop = false;

	/// <summary>
	/// Must match the coroutine's method name exactly, since CurrentBeatenEnd starts and stops it
	/// by string, and Unity's string StopCoroutine only stops coroutines started by that same
	/// string.
	/// </summary>
	string strFuncName = "CorCurrentBeatenEnd";

    int addHpDown = 0;

    public Transform preFly;
    public Transform preFlyOil;

    /// <summary>
    /// Scratch references reused by each spawn in FireProjectile.
    /// </summary>
    Transform transTmp;
    CFly scripteFly;
    COil scripteOil;

    /// <summary>
    /// Targets from the latest FireProjectile call.
    /// </summary>
    CBlock[] tagetBlocks;
    /// <summary>
    /// Overwritten in FireProjectile for every boss type, so the Inspector value does not decide
    /// how many projectiles fire.
    /// </summary>
    public int skillOneShotNum = 3;

    /// <summary>
    /// Frees the turn key, clears the Spine data references, empties the active skill start slot
    /// and destroys the spawned boss object when this component goes away.
    /// </summary>
    protected override void OnDestroy()
    {
        Release_SecureVar();
        if(AniBoss != null)
        {
            AniBoss.skeletonDataAsset = null;
            AniBoss = null;
        }
        if (AniMuzzle != null)
        {
            AniMuzzle.skeletonDataAsset = null;
            AniMuzzle = null;
        }
        transSkillStartPos[m_nBossType] = null;
        Destroy(tranBoss);
        tranBoss = null;
    }

    /// <summary>
    /// Same teardown as OnDestroy, run as a coroutine that yields one frame after destroying the
    /// boss object.
    /// </summary>
    public IEnumerator CorDestroy()
    {
        Release_SecureVar();
        if (AniBoss != null)
        {
            AniBoss.skeletonDataAsset = null;
            AniBoss = null;
        }
        if (AniMuzzle != null)
        {
            AniMuzzle.skeletonDataAsset = null;
            AniMuzzle = null;
        }
        transSkillStartPos[m_nBossType] = null;
        Destroy(tranBoss);
        tranBoss = null;
        yield return 0;
    }

    /// <summary>
    /// Puts the boss, its muzzle effect and the boss's parent on the layer named by MyGameInfo's
    /// layerAction; both orientation branches assign that same layer. AniMuzzle is dereferenced
    /// whenever AniBoss is set, so the muzzle must exist by then.
    /// </summary>
    public void SetBossLayer()
    {
        
        if (SingletonNotCreate<CUIManager>.Instance.isLandscapeMode == true || Screen.width >= Screen.height)
        {
            if (AniBoss != null)
            {
                AniBoss.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
                AniMuzzle.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
                if(AniBoss.transform.parent != null)
                {
                    AniBoss.transform.parent.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
                }
            }
        }
        else
        {
            if (AniBoss != null)
            {
                AniBoss.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
                AniMuzzle.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
                if (AniBoss.transform.parent != null)
                {
                    AniBoss.transform.parent.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
                }
            }
        }
        
    }

	/// <summary>
	/// Spawns and initializes the boss. Stage types 0 and 2 return at once, before the wrapper key
	/// is created and before isCreated is set, so any CorSetAni started afterwards keeps waiting.
	/// </summary>
	public IEnumerator CorStart()
    {
        if (MyGameInfo.mcd_playInfo.numBossStageType == 0 || MyGameInfo.mcd_playInfo.numBossStageType == 2)
            yield break;  

        Init_SecureVar();

        if (SingletonNotCreate<CGameManager>.Instance.IsThisMisson(emMissonType.emMissonType_Boss) == true)
        {
            if (MyGameInfo.mcd_playInfo.numBossStageType == 1 || MyGameInfo.mcd_playInfo.numBossStageType == 4)
            {
                // Difficulty trims the starting HP below the maximum: with maxHp 1000, level 1
                // gives 1000 - 100 = 900 and level 2 gives 800; the cut is truncated, so maxHp 15
                // at level 1 gives 15 - 1 = 14.
                S_maxHp = MyGameInfo.mcd_playInfo.S_numBossHp;

                if (SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iBossDifficult == 1)
                    S_hp = (int)(S_maxHp - (int)(S_maxHp * 0.1f));
                else if (SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iBossDifficult == 2)
                    S_hp = (int)(S_maxHp - (int)(S_maxHp*0.2f));
                else
                    S_hp = S_maxHp;

                // Shows the starting percentage and sets backIdle for it; a death request started
                // here waits on isCreated until the boss below exists.
                UpdateUIHp();
            }
        }

		backIdle = emAniIndex.idle;
		tranBoss = null;

	    string BoosResourcePath = "Prefabs/GameScene/" + m_strBossName[m_nBossType];
        
		// The instance is parented under this object, and its first child becomes the skill start
		// point for the current slot.
		tranBoss = Instantiate(Singleton<MyInfo>.Instance.GetSpineBundleGameObject(m_strBossName[m_nBossType]));

        tranBoss.transform.parent = this.gameObject.transform;
        transSkillStartPos[m_nBossType] = tranBoss.transform.GetChild(0);
        AniBoss = tranBoss.GetComponent<SkeletonAnimation>();
		// Cached so later calls can pick clips by emAniIndex without looking names up again.
		List<Spine.Animation> tmpList = AniBoss.skeleton.Data.Animations;
		strAniName = new string[tmpList.Count];
		for (int i = 0; i < strAniName.Length; ++i)
			strAniName[i] = tmpList[i].Name;
		// Reset and ClearTrack drop any state the prefab carried, then entry 11 (idle) loops on
		// track 0.
		AniBoss.Reset();
		AniBoss.state.ClearTrack(0);
		AniBoss.state.SetAnimation(0, strAniName[11], true);
        
        // The muzzle effect is a child named "MuzzleFlash"; if it is missing AniMuzzle keeps its
        // serialized value, and MuzzleFlash needs it non-null.
        muzzleTr = tranBoss.transform.FindChild("MuzzleFlash");
        if (muzzleTr != null)
        {
            AniMuzzle = muzzleTr.GetComponent<SkeletonAnimation>();
        }

		// CBossManager keeps the "HitTarget" child as the point DownHp places its damage numbers
		// at.
		Singleton<CBossManager>.Instance.mBossTargetPos = tranBoss.transform.Find("HitTarget");
        isCreated = true;
        SetBossLayer();
        yield return 0;
	}

    /// <summary>
    /// Entry point for outside animation requests, throttled: after one call, further calls are
    /// dropped until CorPlayingDelay clears the flag 0.1 s later. A hit request first stops every
    /// coroutine on this component, which cancels pending returns to idle and an attack's FireSkill
    /// still waiting to fire, before the delay is restarted.
    /// </summary>
    public void SetAni(emAniIndex index, bool isFake)
    {
        if (isPlayingStartDelay) return;
        isPlayingStartDelay = true;

        if (index == emAniIndex.beaten)
        {
            StopAllCoroutines();
        }
            StartCoroutine(CorPlayingDelay());
            StartCoroutine(CorSetAni(index, isFake));
    }
    IEnumerator CorPlayingDelay()
    {
        yield return new WaitForSeconds(0.1f);
        isPlayingStartDelay = false;
    }
    /// <summary>
    /// The only way back to the plain idle once HP thresholds or death have changed backIdle.
    /// </summary>
    public void setBackIdleIdle()
    {
        backIdle = emAniIndex.idle;
    }


    /// <summary>
    /// Core clip switch. It waits until CorStart finishes, swaps attack and beaten for their
    /// damaged variants by HP, plays the clip on track 0, then either starts the skill, schedules
    /// the end of a hit, or waits out a one-shot before returning to backIdle.
    /// </summary>
    public IEnumerator CorSetAni(emAniIndex index,bool isFake)
    {
        while (isCreated == false)
            yield return 0;

        // Index 0 is attack; the attack sound plays only for the five normal bosses, while the
        // final bosses fall through without one.
        if (index == 0)
        {
            switch (mBossType)
            {
                case emMBoss.emMBossFrog:
                    CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.mBossActtackFrog);
                    break;
                case emMBoss.emMBossPlerrot:
                    CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.mBossActtackBubble);
                    break;
                case emMBoss.emMBossMud:
                    CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.mBossActtackMud);
                    break;
                case emMBoss.emMBossFlower:
                    CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.mBossDamageFlower);
                    break;
                case emMBoss.emMBossDuck:
                    CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.mBossActtackFrog);
                    break;
            }
            
        }

		// Thresholds compare against fractions of maxHp: with maxHp 1000, HP 250 maps attack to
		// attack3 and HP 500 maps it to attack2, while HP 700 or more keeps the base clip. Other
		// indexes pass through unchanged.
		if (S_hp < S_maxHp * 0.3f)
		{       
			if (index == emAniIndex.attack)
			{
				index = emAniIndex.attack3;
				currentAttack = emAniIndex.attack3;
			}
			else if (index == emAniIndex.beaten)
			{
				index = emAniIndex.beaten3;
				currentBeaten = emAniIndex.beaten3;
			}
		}
		else if (S_hp < S_maxHp * 0.7f)
		{
			if (index == emAniIndex.attack)
			{
				index = emAniIndex.attack2;
				currentAttack = emAniIndex.attack2;
			}
			else if (index == emAniIndex.beaten)
			{
				index = emAniIndex.beaten2;
				currentBeaten = emAniIndex.beaten2;
			}
		}

        currentState = index;

        // Idles and death loop; every other clip plays once.
        if (index == emAniIndex.idle || index == emAniIndex.idle2 || index == emAniIndex.idle3 || index == emAniIndex.death)
            isLoop = true;
        else
            isLoop = false;

        // A hit while a hit clip is already playing does not restart it: the current track time is
        // moved back 0.1 s, floored at 0, which lengthens the running hit, and the coroutine ends
        // without touching the return timer.
        if((index == emAniIndex.beaten || index == emAniIndex.beaten2 || index == emAniIndex.beaten3))
        {
            string currentAni = AniBoss.state.GetCurrent(0).animation.name;
            if(currentAni == strAniName[3] || currentAni == strAniName[4] || currentAni == strAniName[5])
            {
                float rewindT = AniBoss.state.GetCurrent(0).time - 0.1f;
                if (rewindT < 0) rewindT = 0;
                AniBoss.state.GetCurrent(0).time = rewindT;
                yield break;
            }
        }

        AniBoss.state.SetAnimation(0, strAniName[(int)index], isLoop);
        beforAnimation = index;

        // Every attack variant launches the skill, so the projectile spawns about a sixth of a
        // second into the clip.
        if ((index == emAniIndex.attack || index == emAniIndex.attack2 || index == emAniIndex.attack3))
        {
            StartCoroutine(FireSkill());
        }

        // Hits hand the return to idle to the single named coroutine, so a later hit replaces the
        // pending timer rather than stacking another.
        if (index == emAniIndex.beaten || index == emAniIndex.beaten2 || index == emAniIndex.beaten3)
        {
            CurrentBeatenEnd();
        }
        else
        {

            if (index == emAniIndex.death)
            {
                backIdle = emAniIndex.death;
            }
            // beforAnimation equals index here, so this asks whether the clip just started is
            // neither backIdle nor death and no cancel is set; only then does it wait the track's
            // EndTime and loop backIdle.
            if (beforAnimation != backIdle && beforAnimation != emAniIndex.death && !isPlayingCancel)
            {
                yield return new WaitForSeconds(AniBoss.state.GetCurrent(0).EndTime);
                AniBoss.state.SetAnimation(0, strAniName[(int)backIdle], true);
                beforAnimation = backIdle;
            }
        }
    }

    /// <summary>
    /// Stopping then starting by name keeps at most one CorCurrentBeatenEnd pending from this path.
    /// </summary>
    void CurrentBeatenEnd()
    {
        StopCoroutine(strFuncName);
        StartCoroutine(strFuncName);
    }

    /// <summary>
    /// Waits the current hit clip's EndTime, then loops backIdle; if backIdle has just become
    /// death, the hit settles into the death loop.
    /// </summary>
    IEnumerator CorCurrentBeatenEnd()
    {
        yield return new WaitForSeconds(AniBoss.state.GetCurrent(0).EndTime);
        AniBoss.state.SetAnimation(0, strAniName[(int)backIdle], true);
        beforAnimation = backIdle;
    }



    /// <summary>
    /// Applies a hit. The sound is chosen by boss type for all ten kinds, then HP is lowered and
    /// UpdateUIHp runs before the hit clip, so the thresholds and backIdle already reflect the new
    /// HP. At 0 or below, UpdateUIHp starts the death clip first, and the hit that follows ends in
    /// the looping death through backIdle.
    /// </summary>
    public void DownHp(emBossDamageSkillID skill,int Damage,bool isBallTurnUp)
    {
        switch (mBossType)
        {
            case emMBoss.emMBossFrog:
                CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.mBossActtackFrog);
                break;
            case emMBoss.emMBossPlerrot:
                CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.mBossActtackBubble);
                break;
            case emMBoss.emMBossMud:
                CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.mBossActtackMud);
                break;
            case emMBoss.emMBossFlower:
                CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.mBossDamageFlower);
                break;
            case emMBoss.emMBossDuck:
                CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.mBossActtackFrog);
                break;
            case emMBoss.emFinalBossFrog:
                CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.mBossActtackFrog);
                break;
            case emMBoss.emFinalBossPierrot:
                CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.mBossActtackBubble);
                break;
            case emMBoss.emFinalBossMud:
                CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.mBossActtackMud);
                break;
            case emMBoss.emFinalBossFlower:
                CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.mBossDamageFlower);
                break;
            case emMBoss.emFinalBossCaptain:
                CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.mBossActtackFrog);
                break;
        }
        S_hp -= Damage;
        UpdateUIHp();

        StartCoroutine(CorDownHp());
		
		// 보스 몬스터즈에 데미지 연출
		Vector3 v = Singleton<MyUtil>.Instance.GetPosMainCamToUICam (Singleton<CBossManager>.Instance.mBossTargetPos.position);
        // Shifts the popup from the hit point by a random amount, -0.2 to 0.1 on x and -0.1 to 0.1
        // on y, so repeated numbers do not land on the same spot.
        v = new Vector3(v.x + Random.Range(-0.2f, 0.1f), v.y + Random.Range(-0.1f, 0.1f), v.z);
        GameObject o = CPoolManager.Instance.Spawn( PoolType.BossDamage, v );
		o.transform.localScale = Vector3.one;
		o.GetComponent<CBossDamage>().Play( o.transform.position, Damage.ToString() );
    }
    /// <summary>
    /// Refreshes the HP bar and label and sets backIdle by HP band.
    /// </summary>
    private void UpdateUIHp()
    {
        
        // Below 30% uses idle3 and below 70% idle2; at 70% or more backIdle is left as it was, so
        // regained HP does not return it to idle.
        if (S_hp < S_maxHp * 0.3f)
            backIdle = emAniIndex.idle3;
        else if (S_hp < S_maxHp * 0.7f)
            backIdle = emAniIndex.idle2;

        float UIHPBarPer = (float)S_hp / (float)S_maxHp;
        Singleton<CBossManager>.Instance.UIHPBar.fillAmount = UIHPBarPer;

		// The label rounds up, so any HP above zero shows at least 1%: HP 5 of 1000 is 0.005,
		// times 100 is 0.5, and displays "1%". Only a ratio of zero or less shows "0%" and starts
		// the death clip.
		int show = (int)Mathf.Ceil(UIHPBarPer * 100);
		if (show  <= 0)
		{
			labelHp.text = "0%";
			StartCoroutine(CorSetAni(emAniIndex.death, false));
		}
		else
		{
			labelHp.text = show + "%";
		}
    }

    /// <summary>
    /// Wraps the hit so DownHp can run it as its own coroutine.
    /// </summary>
    IEnumerator CorDownHp()
    {
        yield return StartCoroutine(CorSetAni(emAniIndex.beaten, false));
    }

    /// <summary>
    /// Starts a boss turn: the counter is refilled from maxTurn and an attack plays, which fires
    /// the skill. It calls CorSetAni directly, so the 0.1 s throttle in SetAni does not apply.
    /// </summary>
    public void SetAction()
    {
        S_currentTurn = maxTurn;
        StartCoroutine(CorSetAni(emAniIndex.attack, false));
    }



	/// <summary>
	/// Plays the muzzle flash with the colour clip for the boss type, waits 0.16667 s, then spawns
	/// the projectiles; a StopAllCoroutines from a hit during that wait cancels the shot.
	/// </summary>
	IEnumerator FireSkill()
    {
        float delay = 0.16667f;

        // Colour clip names looked up in the muzzle skeleton by MuzzleFlash.
        string animName =  "blue";

        switch (mBossType)
        {
            case emMBoss.emMBossFrog: animName = "blue"; break;
            case emMBoss.emFinalBossFrog: animName = "blue"; break;

            case emMBoss.emMBossFlower: animName = "yellow"; break;
            case emMBoss.emFinalBossFlower: animName = "yellow"; break;
            
            case emMBoss.emMBossMud: animName = "blue"; break;
            case emMBoss.emFinalBossMud: animName = "pink"; break;

            case emMBoss.emMBossPlerrot: animName = "blue"; break;
            case emMBoss.emFinalBossPierrot: animName = "red"; break;

            case emMBoss.emFinalBossCaptain: animName = "violet"; break;
            case emMBoss.emMBossDuck: animName = "violet"; break;
        }

        MuzzleFlash(animName);
        
        yield return new WaitForSeconds(delay);

        FireProjectile();
    }



    void MuzzleFlash(string animName)
    {
            AniMuzzle.state.SetAnimation(0, animName, false);
    }

    /// <summary>
    /// Spawns the skill for the current boss type from transSkillStartPos[m_nBossType]. Each case
    /// first asks CFactoryManager for up to skillOneShotNum target blocks; a null array or null
    /// entry skips that shot, but a non-null array must hold at least skillOneShotNum entries
    /// because the loops index it directly.
    /// </summary>
    void FireProjectile()
    {      
        transTmp = null;
        scripteFly = null;
        switch (mBossType)
        {
            // Frog bosses fire rainbow-ball flies, 3 for the normal and 5 for the final, each at
            // its own target.
            case emMBoss.emMBossFrog:
                    skillOneShotNum = 3;
                    tagetBlocks = Singleton<CFactoryManager>.Instance.guessToVec_Factory(skillOneShotNum, emBlockColors.emBlockColors_RainBowFactory);

                    for (int i = 0; i < skillOneShotNum; i++)
                    {
                        if (tagetBlocks == null || tagetBlocks[i] == null) continue;

                        transTmp = Instantiate(preFly) as Transform;

                        transTmp.position = transSkillStartPos[m_nBossType].position;
                        transTmp.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;        

                        scripteFly = transTmp.GetComponent<CFly>();
                        scripteFly.isMBossUsing = true;
                        scripteFly.emType = emFlyType.emFlyTypeRainBowBall;
                        scripteFly.Fly(tagetBlocks[i], null);
                    }

                    break;
            // Pierrot fires one bubble at a single target.
            case emMBoss.emMBossPlerrot:

                skillOneShotNum = 1;
                tagetBlocks = Singleton<CFactoryManager>.Instance.guessToVec_Factory(skillOneShotNum);

                if (tagetBlocks != null && tagetBlocks[0] != null)
                {
                    transTmp = Instantiate(preFly) as Transform;
                    transTmp.position = transSkillStartPos[m_nBossType].position;
                    transTmp.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;

                    scripteFly = transTmp.GetComponent<CFly>();
                    scripteFly.emType = emFlyType.emFlyTypeBubble;
                    scripteFly.isMBossUsing = true;
                    scripteFly.Fly(tagetBlocks[0], null);
                }
                break;
            // Mud bosses drop bricks that are parented to their target block rather than the play
            // layer and last one ghost turn; CStageManger tracks them in listBrick.
            case emMBoss.emMBossMud:
                    skillOneShotNum = 3;
                    tagetBlocks = Singleton<CFactoryManager>.Instance.guessToVec_Factory(skillOneShotNum);
                    for (int i = 0; i < skillOneShotNum;i++ )
                    {
                        if (tagetBlocks == null || tagetBlocks[i] == null) continue;

                        transTmp = Instantiate(preFly) as Transform;
                        transTmp.position = transSkillStartPos[m_nBossType].position;

                        transTmp.parent = tagetBlocks[i].transform;
                        scripteFly = transTmp.GetComponent<CFly>();
                        scripteFly.MaxGhostTurn = 1;
                        scripteFly.currentGhostTurn = 1;
                        scripteFly.isMBossUsing = true;
                        scripteFly.emType = emFlyType.emFlyTypeBrick;
                        scripteFly.Fly(tagetBlocks[i], null);

                        SingletonNotCreate<CStageManger>.Instance.listBrick.Add(scripteFly);
                    }
                break;              
            // Flower throws one oil blob from the start point to the target's position;
            // OilGroupIndex is set to the blob's slot in listOilList right after it is added.
            case emMBoss.emMBossFlower:
                skillOneShotNum = 1;
                tagetBlocks = Singleton<CFactoryManager>.Instance.guessToVec_BossOilSkill(skillOneShotNum);
                
                if(tagetBlocks != null && tagetBlocks[0] != null)
                {
                    Transform transOilTmp = Instantiate(preFlyOil) as Transform;                  
                    transOilTmp.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;

                    COil oilScripte = transOilTmp.GetComponent<COil>();
                    oilScripte.fromVec = transSkillStartPos[m_nBossType].position;
                    oilScripte.toVec = tagetBlocks[0].myTrans.position;
                    oilScripte.Fly();

                    SingletonNotCreate<CStageManger>.Instance.listOilList.Add(oilScripte);
                    oilScripte.OilGroupIndex = SingletonNotCreate<CStageManger>.Instance.listOilList.Count - 1;
                }
                break;

            // Duck halts all block events on the board before sending one storm at a
            // rainbow-factory target.
            case emMBoss.emMBossDuck:
                SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.AllBlockEventStop();
                skillOneShotNum = 1;
                tagetBlocks = Singleton<CFactoryManager>.Instance.guessToVec_Factory(skillOneShotNum, emBlockColors.emBlockColors_RainBowFactory);
                for (int i = 0; i < skillOneShotNum; i++)
                {
                    if (tagetBlocks == null || tagetBlocks[i] == null) continue;

                    transTmp = Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preTraBossSkillStorm) as Transform;
                    transTmp.position = transSkillStartPos[m_nBossType].position;
                    transTmp.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;

                    CBossSkillStorm stormScript = transTmp.GetComponent<CBossSkillStorm>() as CBossSkillStorm;
                    stormScript.Fly(tagetBlocks[i]);
                }
                break;

            case emMBoss.emFinalBossFrog:
                skillOneShotNum = 5;
                tagetBlocks = Singleton<CFactoryManager>.Instance.guessToVec_Factory(skillOneShotNum, emBlockColors.emBlockColors_RainBowFactory);

                for (int i = 0; i < skillOneShotNum; i++)
                {
                    if (tagetBlocks == null || tagetBlocks[i] == null) continue;

                    transTmp = Instantiate(preFly) as Transform;

                    transTmp.position = transSkillStartPos[m_nBossType].position;
                    transTmp.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;

                    scripteFly = transTmp.GetComponent<CFly>();
                    scripteFly.isMBossUsing = true;
                    scripteFly.emType = emFlyType.emFlyTypeRainBowBall;
                    scripteFly.Fly(tagetBlocks[i], null);
                }

                break;
            // Same as the normal Pierrot, but the bubble starts 0.2 units left of the start point.
            case emMBoss.emFinalBossPierrot:

                skillOneShotNum = 1;
                tagetBlocks = Singleton<CFactoryManager>.Instance.guessToVec_Factory(skillOneShotNum);
             
                if (tagetBlocks != null && tagetBlocks[0] != null)
                {
                    transTmp = Instantiate(preFly) as Transform;
                    transTmp.position = new Vector3(transSkillStartPos[m_nBossType].position.x - 0.2f, transSkillStartPos[m_nBossType].position.y, transSkillStartPos[m_nBossType].position.z);
                    transTmp.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;

                    scripteFly = transTmp.GetComponent<CFly>();
                    scripteFly.emType = emFlyType.emFlyTypeBubble;
                    scripteFly.isMBossUsing = true;
                    scripteFly.Fly(tagetBlocks[0], null);
                    
                }
               
                break;
            // The final Mud drops 6 bricks instead of 3, handled the same way.
            case emMBoss.emFinalBossMud:
                skillOneShotNum = 6;
                tagetBlocks = Singleton<CFactoryManager>.Instance.guessToVec_Factory(skillOneShotNum);
                for (int i = 0; i < skillOneShotNum; i++)
                {
                    if (tagetBlocks == null || tagetBlocks[i] == null) continue;

                    transTmp = Instantiate(preFly) as Transform;
                    transTmp.position = transSkillStartPos[m_nBossType].position;

                    transTmp.parent = tagetBlocks[i].transform;
                    scripteFly = transTmp.GetComponent<CFly>();
                    scripteFly.MaxGhostTurn = 1;
                    scripteFly.currentGhostTurn = 1;
                    scripteFly.isMBossUsing = true;
                    scripteFly.emType = emFlyType.emFlyTypeBrick;
                    scripteFly.Fly(tagetBlocks[i], null);

                    SingletonNotCreate<CStageManger>.Instance.listBrick.Add(scripteFly);
                }

                break;
            // The final Flower also sets isMakeFactory and m_bMakeBoss on the oil, which the
            // normal Flower leaves untouched.
            case emMBoss.emFinalBossFlower:
                skillOneShotNum = 1;
                tagetBlocks = Singleton<CFactoryManager>.Instance.guessToVec_BossOilSkill(skillOneShotNum);

                if (tagetBlocks != null && tagetBlocks[0] != null)
                {
                    Transform transOilTmp = Instantiate(preFlyOil) as Transform;
                    transOilTmp.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;

                    COil oilScripte = transOilTmp.GetComponent<COil>();
                    oilScripte.fromVec = transSkillStartPos[m_nBossType].position;
                    oilScripte.isMakeFactory = true;
                    oilScripte.m_bMakeBoss = true;
                    oilScripte.toVec = tagetBlocks[0].myTrans.position;
                    oilScripte.Fly();

                    SingletonNotCreate<CStageManger>.Instance.listOilList.Add(oilScripte);
                    oilScripte.OilGroupIndex = SingletonNotCreate<CStageManger>.Instance.listOilList.Count - 1;
                }
                break;

            // The Captain repeats the Duck's storm skill.
            case emMBoss.emFinalBossCaptain:
                SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.AllBlockEventStop();
                skillOneShotNum = 1;
                tagetBlocks = Singleton<CFactoryManager>.Instance.guessToVec_Factory(skillOneShotNum, emBlockColors.emBlockColors_RainBowFactory);
                for (int i = 0; i < skillOneShotNum; i++)
                {
                    if (tagetBlocks == null || tagetBlocks[i] == null) continue;

                    transTmp = Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preTraBossSkillStorm) as Transform;
                    transTmp.position = transSkillStartPos[m_nBossType].position;
                    transTmp.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;

                    CBossSkillStorm stormScript = transTmp.GetComponent<CBossSkillStorm>() as CBossSkillStorm;
                    stormScript.Fly(tagetBlocks[i]);
                }
                break;  
        }
    }

    /// <summary>
    /// Places the boss skeleton for the current screen mode, using a local offset, scale and facing
    /// chosen per boss type. It reads AniBoss, so it must run after CorStart; Duck and Captain keep
    /// their current rotation because no angles are set for them.
    /// </summary>
    public void SetScaleChage()
    {
        Transform tmpAni = AniBoss.transform;
        if (SingletonNotCreate<CUIManager>.Instance.isLandscapeMode == true)
        {  
            switch (mBossType)
            {
                case emMBoss.emMBossFrog: 
                    tmpAni.localScale = new Vector3(1.3f, 1.3f, 1.3f);
                    tmpAni.localPosition = new Vector3(-32, 10, 0);
                    tmpAni.eulerAngles = new Vector3(0, 180, 0);
                    break;
                case emMBoss.emMBossPlerrot:
                    tmpAni.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    tmpAni.localPosition = new Vector3(-17, 10, 0);
                    tmpAni.eulerAngles = new Vector3(0, 0, 0);
                    break;
                case emMBoss.emMBossMud:
                    tmpAni.localScale = new Vector3(1.3f, 1.3f, 1.3f);
                    tmpAni.localPosition = new Vector3(45, 0, 0);
                    tmpAni.eulerAngles = new Vector3(0, 0, 0);
                    break;
                case emMBoss.emMBossFlower:
                    tmpAni.localScale = new Vector3(1.3f, 1.3f, 1.3f);
                    tmpAni.localPosition = new Vector3(-61, 10, 0);
                    tmpAni.eulerAngles = new Vector3(0, 180, 0);
                    break;
                case emMBoss.emMBossDuck:
                    tmpAni.localPosition = new Vector3(60, 10, 0);
                    tmpAni.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                    break;
                case emMBoss.emFinalBossFrog:
                    tmpAni.localScale = new Vector3(1.3f, 1.3f, 1.3f);
                    tmpAni.localPosition = new Vector3(20, 20, 0);
                    tmpAni.eulerAngles = new Vector3(0, 180, 0);
                    break;
                case emMBoss.emFinalBossPierrot:
                    tmpAni.localScale = new Vector3(2, 2, 2);
                    tmpAni.localPosition = new Vector3(-17, 5, 0);
                    tmpAni.eulerAngles = new Vector3(0, 180, 0);
                    break;
                case emMBoss.emFinalBossMud:
                    tmpAni.localScale = new Vector3(1.4f, 1.4f, 1.4f);
                    tmpAni.localPosition = new Vector3(42, 7, 0);
                    tmpAni.eulerAngles = new Vector3(0, 180, 0);                    
                    // The final Mud boss also moves CBossManager's AnimalCage, with separate
                    // positions for landscape and portrait.
                    Singleton<CBossManager>.Instance.AnimalCage.transform.localPosition = new Vector3(58.1f, -16, 0);
                    break;
                case emMBoss.emFinalBossFlower:
                    tmpAni.localScale = new Vector3(1.2f, 1.2f, 1f);
                    tmpAni.localPosition = new Vector3(30, 10, 0);
                    tmpAni.eulerAngles = new Vector3(0, 0, 0);
                    break;
                case emMBoss.emFinalBossCaptain:
                    tmpAni.localPosition = new Vector3(40, 20, 0);
                    tmpAni.localScale = new Vector3(1.1f, 1.1f, 1f);
                    break;
            }
        }
        else
        {
            switch (mBossType)
            {
                case emMBoss.emMBossFrog:
                    tmpAni.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    tmpAni.localPosition = new Vector3(20, 0, 0);                    
                    tmpAni.eulerAngles = new Vector3(0, 180, 0);
                    break;
                case emMBoss.emMBossPlerrot:
                    tmpAni.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    tmpAni.localPosition = new Vector3(20, 2, 0);
                    tmpAni.eulerAngles = new Vector3(0, 0, 0);
                    break;
                case emMBoss.emMBossMud:
                    tmpAni.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    tmpAni.localPosition = new Vector3(30, 0, 0);
                    tmpAni.eulerAngles = new Vector3(0, 0, 0);
                    break;
                case emMBoss.emMBossFlower:
                    tmpAni.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    tmpAni.localPosition = new Vector3(0, 0, 0);
                    tmpAni.eulerAngles = new Vector3(0, 180, 0);
                    break;
                case emMBoss.emMBossDuck:
                    tmpAni.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    tmpAni.localPosition = new Vector3(20, 0, 0);
                    tmpAni.eulerAngles = new Vector3(0, 180, 0);
                    break;
                case emMBoss.emFinalBossFrog:
                    tmpAni.localScale = new Vector3(0.9f, 0.9f, 1);
                    tmpAni.localPosition = new Vector3(0, 0, 0);
                    tmpAni.eulerAngles = new Vector3(0, 180, 0);
                    break;
                case emMBoss.emFinalBossPierrot:
                    tmpAni.localScale = new Vector3(1.1f, 1.1f, 1);
                    tmpAni.localPosition = new Vector3(-5, -5, 0);
                    tmpAni.eulerAngles = new Vector3(0, 180, 0);
                    break;
                case emMBoss.emFinalBossMud:
                    tmpAni.localScale = new Vector3(0.8f, 0.8f, 1);
                    tmpAni.localPosition = new Vector3(0, -20, 0);
                    tmpAni.eulerAngles = new Vector3(0, 180, 0);
                    Singleton<CBossManager>.Instance.AnimalCage.transform.localPosition = new Vector3(0.76f, -6.67f, 0f);
                    break;
                case emMBoss.emFinalBossFlower:
                    tmpAni.localScale = new Vector3(0.7f, 0.7f, 1f);
                    tmpAni.localPosition = new Vector3(0, 0, 0);
                    tmpAni.eulerAngles = new Vector3(0, 0, 0);
                    break;
                case emMBoss.emFinalBossCaptain:
                    tmpAni.localScale = new Vector3(0.9f, 0.9f, 1);
                    tmpAni.localPosition = new Vector3(30, 0, 0);
                    break;
            }
        }
    }
    
}
