/*
 * Drives the boss character's Spine animation, hit points and skill attacks for boss stages.
 * CorStart must run first: it sets up the guarded turn counter, the skill weights, the HP for the
 * mission and difficulty, and the animation-name table, then sets isCreated, which CorSetAni waits
 * on. DownHp and CorSetAction both go through CorSetAni, which swaps in HP-dependent animation
 * variants and falls back to the idle held in backIdle. UpdateUIHp moves backIdle to lower idles
 * as HP falls. SetAni throttles requests with a 0.1 second flag, and the damage stars reach this
 * class through its singleton instance.
 */
using UnityEngine;
using System.Collections;

public class CBossController : SingletonNotCreate<CBossController>
{
	/// <summary>
	/// The values are used as indexes into strAniName, so their order must match the order of
	/// animations in the boss skeleton data; the _1, _2 and _3 entries are the variants CorSetAni
	/// picks by remaining HP.
	/// </summary>
	public enum emAniIndex
	{
        Attack1,
        Attack2_1,
        Attack2_2,
        Attack2_3,

        Beanten1_1,
        Beanten1_2,
        Beanten1_3,

        ending_lose1,
        ending_lose2,
        ending_win1_1,
        ending_win1_2,
        ending_win1_3,
        event1_1,
        event1_2,
        event1_3,
        idle1_1,
        idle1_2,
        idle1_3,
        sad,

        SIZE = 20,
	}

    /// <summary>
    /// Animation names copied from the skeleton data in CorStart and indexed by (int)emAniIndex.
    /// </summary>
    string[] strAniName;

	//-------------------------------------------------------------------------
	[HideInInspector] public bool isCreated = false;
	
	public SkeletonAnimation AniBoss;
	[HideInInspector]  public SkeletonDataAsset AniBossAsset;
    public Transform transSkillStartPos;
    public UILabel labelHp;

    //-------------------------------------------------------------------------
	private int hp = -1;
    public int S_hp { get { return hp; } set { hp = value; } }
    private int maxHp = -1;
    public int S_maxHp { get { return maxHp; } set { maxHp = value; } }
    private int hpHalf = -1;
    public int S_hpHalf { get { return hpHalf; } set { hpHalf = value; } }
    private long currentTurn = 4L;
    /// <summary>
    /// The field holds what ctsvar returned in Init_SecureVar, and the property reads and writes
    /// the count through getnvl and setnvl with it, so the field itself is not the turn count.
    /// </summary>
    public int S_currentTurn { get { return (int)NMSSSV.CNmssSvWrapper.getnvl( currentTurn ); } set { NMSSSV.CNmssSvWrapper.setnvl( currentTurn, value ); } }
    public int maxTurn = 4;
    public emSkillID skillID = emSkillID.ChageColor;
    public int skillOneShotNum = 3;
    /// <summary>
    /// Relative weights per skill slot, filled in CorStart and handed to SelectorRelative in
    /// CorSetAction.
    /// </summary>
    private int[] skillSelectProb;
    [HideInInspector] public bool isNoSkill = false;
    /// <summary>
    /// Set by SetAni and cleared 0.1 s later by CorPlayingDelay; while it is set, further SetAni
    /// calls are dropped.
    /// </summary>
    private bool isPlayingStartDelay = false;
    /// <summary>
    /// When true, CorSetAni leaves a finished one-shot animation on the track instead of switching
    /// back to backIdle.
    /// </summary>
    public bool isPlayingCancel=false;
    //-------------------------------------------------------------------------
    public emAniIndex backIdle = emAniIndex.idle1_1;
    public emAniIndex currentState = emAniIndex.idle1_1;
    /// <summary>
    /// Last animation CorSetAni set on track 0; it is read after a one-shot ends to decide whether
    /// to return to idle.
    /// </summary>
    public emAniIndex beforAnimation = emAniIndex.idle1_1;

	/// <summary>
	/// These hold the HP variant last chosen for each animation group, so CorSetAni compares
	/// against the variant actually played (for example Attack2_2) rather than the base entry.
	/// </summary>
	private emAniIndex currentAttack = emAniIndex.Attack2_1;
	private emAniIndex currentBeaten = emAniIndex.Beanten1_1;
	private emAniIndex currentEndingLose = emAniIndex.ending_lose1;
	private emAniIndex currentEndingWin = emAniIndex.ending_win1_1;
	private emAniIndex currentEvent = emAniIndex.event1_1;

    private bool isLoop;

    private int addHpDown = 0;

    #region Skill
    public Transform preBossFlyItem;

    private Transform transTmp;
    private CBossFlyStar scripteTmp;
    private CBlock[] tagetBlocks;
    #endregion

    #region SecureVar
    private void Init_SecureVar()
    {
        // Replaces the placeholder in currentTurn with the value from ctsvar; CorStart calls this
        // before S_currentTurn is used.
        currentTurn = NMSSSV.CNmssSvWrapper.ctsvar( NMSSSV.CNmssSvWrapper.VAR.LNG );
    }

    /// <summary>
    /// Releases the handle from Init_SecureVar, then puts the placeholder 4 back in the field.
    /// </summary>
    public void Release_SecureVar()
    {
        NMSSSV.CNmssSvWrapper.rlsvar( currentTurn );
        currentTurn = 4L;
    }

    public IEnumerator CorDestroy()
    {
        Release_SecureVar();

        yield return 0;
    }

    /// <summary>
    /// Releases the turn counter when the object is destroyed; CorDestroy does the same for an
    /// explicit teardown.
    /// </summary>
    protected override void OnDestroy()
    {
        Release_SecureVar();
    }
    #endregion

	private void OnEnable()
	{
        // Loads the boss skeleton from the bundle each time the object is enabled; Reset and
        // ClearTrack(0) follow the assignment so nothing from an earlier animation stays on track
        // 0.
        AniBossAsset = Singleton<MyInfo>.Instance.GetSpineBundleSkeletonData("SkeletonData_Boss");
		AniBoss.skeletonDataAsset = AniBossAsset;

		AniBoss.Reset();
		AniBoss.state.ClearTrack(0);
	}

	private void OnDisable()
	{
		// Drops the skeleton references on disable; OnEnable loads them again, so the boss can be
		// switched off and on with SetActive, as WaitDestroy does.
		AniBoss.skeletonDataAsset = null;
		if(AniBossAsset)
		{
			AniBossAsset = null;
		}
	}

	public void SetBossLayer()
	{
        // In the Show pattern the boss is turned 180 degrees about Y, otherwise it faces forward;
        // both orientation branches assign the same action layer.
        if (MyGameInfo.mcd_playInfo.numBossStageType == (int)emBossPattern.emBossPattern_Show)
		{
			if(SingletonNotCreate<CUIManager>.Instance.isLandscapeMode || Screen.width >= Screen.height)
			{
				AniBoss.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
				AniBoss.transform.parent.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
			}
			else
			{
				AniBoss.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
				AniBoss.transform.parent.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
			}
            transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
		}
		else
		{
			if(SingletonNotCreate<CUIManager>.Instance.isLandscapeMode || Screen.width >= Screen.height)
			{
				AniBoss.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
				AniBoss.transform.parent.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
			}
			else
			{
				AniBoss.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
				AniBoss.transform.parent.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
			}
            transform.localRotation = Quaternion.AngleAxis(0, Vector3.up);
		}
	}

	public IEnumerator CorStart()
	{
        // Stages without a boss skip all setup, so isCreated stays false and any CorSetAni started
        // later keeps waiting.
        if (MyGameInfo.mcd_playInfo.numBossStageType == (int)emBossPattern.emBossPattern_None)
		{
            yield break;
		}

        // Must come before anything that reads or writes S_currentTurn, such as CorSetAction.
        Init_SecureVar();

		// Activating runs OnEnable, which assigns the skeleton that AniBoss.skeleton.Data is read
		// from below.
		gameObject.SetActive(true);

        setBackIdleIdle();

		var tmpList = AniBoss.skeleton.Data.Animations;
        // Boss index 40000 has no skills flagged and a weight table where ChageColor is the only
        // slot with weight.
        if (MyGameInfo.mcd_playInfo.numBossIndex == 40000)
        {
            isNoSkill = true;
            skillSelectProb = new int[5];
            for (int i = 0; i < skillSelectProb.Length; i++)
            {
                if (i == (int)emSkillID.ChageColor)
                {
                    skillSelectProb[i] = 100;
                }
                else
                {
                    skillSelectProb[i] = 0;
                }
            }
        }
        else
        {
            // Otherwise slot 0 gets no weight and slot i (1 to 4) gets 100 when numBossIndex / 2
            // >= i; unset slots stay 0. Example: numBossIndex 3 gives 1.5, so only slot 1 is
            // weighted; numBossIndex 8 gives 4, so slots 1 to 4 are weighted equally.
            skillSelectProb = new int[5];
            for (int i = 0; i < skillSelectProb.Length; i++)
            {
                if (i == 0)
                {
                    skillSelectProb[i] = 0;
                }
                else if (MyGameInfo.mcd_playInfo.numBossIndex * 0.5f >= i)
                {
                    skillSelectProb[i] = 100;
                }
            }
        }
        // DownHp uses this child as the anchor for damage numbers.
        Singleton<CBossManager>.Instance.BossTargetPos = transform.Find("targetPos");

        if (SingletonNotCreate<CGameManager>.Instance.IsThisMisson(emMissonType.emMissonType_Ball_Destory))
        {
            // In the ball-destroy mission, HP comes from S_GetDeleteBlock for the boss-kill-ball
            // fly type, and the UI is not refreshed in this branch.
            int iHp = MyGameInfo.mcd_playInfo.S_GetDeleteBlock((int)emItemFlyType.emItemFlyType_BossKillBall);
            S_hp = iHp;
            S_maxHp = iHp;
        }
        else if (SingletonNotCreate<CGameManager>.Instance.IsThisMisson(emMissonType.emMissonType_Boss) && MyGameInfo.mcd_playInfo.numBossStageType == (int)emBossPattern.emBossPattern_Show)
        {
            S_maxHp = MyGameInfo.mcd_playInfo.S_numBossHp;
            // Difficulty 1 starts the boss at 90% and difficulty 2 at 80%, with the cut truncated:
            // max 1000 gives 900 or 800, and max 15 gives 15 - (int)1.5 = 14 for difficulty 1.
            if (SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iBossDifficult == 1)
            {
                S_hp = S_maxHp - (int)(S_maxHp * 0.1f);
            }
            else if (SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iBossDifficult == 2)
            {
                S_hp = S_maxHp - (int)(S_maxHp * 0.2f);
            }
            else
            {
                S_hp = S_maxHp;
            }
            // Sets the bar, the label and backIdle from the starting HP.
            UpdateUIHp();
        }

        // Truncated half of the starting HP; for example, 901 gives 450.
        S_hpHalf = (int)(S_hp * 0.5f);

        // Must be filled before isCreated is set, because CorSetAni indexes it as soon as
        // isCreated is true.
        strAniName = new string[tmpList.Count];
        for (int i = 0; i < strAniName.Length; i++)
		{
			strAniName[i] = tmpList[i].Name;
		}
		SetBossLayer();

		isCreated = true;

		// Plays the starting idle; backIdle is already idle1_2 or idle1_3 if UpdateUIHp above saw
		// HP under 70%.
		SetAni(backIdle, false);

		yield return 0;
	}

	public void SetAni(emAniIndex index, bool isFake)
	{
        // Calls within 0.1 s of the previous accepted call are ignored, hits included, so of
        // several rapid requests only the first plays.
        if (isPlayingStartDelay == true)
        {
            return;
        }

        isPlayingStartDelay = true;

        // A hit first stops every coroutine on this component, including a pending return to idle
        // from an earlier CorSetAni, an unfinished CorSetAction and WaitDestroy.
        if (index == emAniIndex.Beanten1_1)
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

	public void setBackIdleIdle()
	{
		backIdle = emAniIndex.idle1_1;
	}

	public IEnumerator CorSetAni(emAniIndex index, bool isFake)
	{
		while(!isCreated)
		{
			yield return 0;
		}

        // The voice is chosen from the requested base entry, before that entry is swapped for an
        // HP variant below.
        startVoice(index, isFake);

        if (MyGameInfo.mcd_playInfo.numBossStageType == (int)emBossPattern.emBossPattern_Show)
		{
			// Below 30% of max HP the base entries become their _3 variant, and below 70% their _2
			// variant; both lose cases use ending_lose2. Example with max 1000: HP 250 turns
			// Attack2_1 into Attack2_3, HP 500 turns it into Attack2_2, and HP 800 keeps
			// Attack2_1.
			if(S_hp < (S_maxHp * 0.3f))
			{
				switch(index)
				{
					case emAniIndex.Attack2_1: 		currentAttack 		= index = emAniIndex.Attack2_3;	 	break;
					case emAniIndex.Beanten1_1: 	currentBeaten 		= index = emAniIndex.Beanten1_3; 	break;
					case emAniIndex.ending_lose1: 	currentEndingLose 	= index = emAniIndex.ending_lose2; 	break;
					case emAniIndex.ending_win1_1: 	currentEndingWin 	= index = emAniIndex.ending_win1_3; break;
					case emAniIndex.event1_1: 		currentEvent 		= index = emAniIndex.event1_3; 		break;
				}
			}
			else if(S_hp < (S_maxHp * 0.7f))
			{
				switch(index)
				{
					case emAniIndex.Attack2_1: 		currentAttack 		= index = emAniIndex.Attack2_2;	 	break;
					case emAniIndex.Beanten1_1: 	currentBeaten 		= index = emAniIndex.Beanten1_2; 	break;
					case emAniIndex.ending_lose1: 	currentEndingLose 	= index = emAniIndex.ending_lose2; 	break;
                    case emAniIndex.ending_win1_1: currentEndingWin = index = emAniIndex.ending_win1_2; break;
					case emAniIndex.event1_1: 		currentEvent 		= index = emAniIndex.event1_2; 		break;
				}
			}
		}

		currentState = index;
        // Only the fallback idle, the chosen win ending and sad loop; everything else plays once.
        if (index == backIdle || index == currentEndingWin || index == emAniIndex.sad)
		{
			isLoop = true;
		}
		else
		{
			isLoop = false;
		}

        // A hit that lands while a hit animation is already on track 0 rewinds it by 0.1 s (not
        // below 0) instead of restarting it, and returns without touching beforAnimation.
        if (index == emAniIndex.Beanten1_1 || index == emAniIndex.Beanten1_2 || index == emAniIndex.Beanten1_3)
        {
            string currentAni = AniBoss.state.GetCurrent(0).animation.name;
            if (currentAni == strAniName[(int)emAniIndex.Beanten1_1] || currentAni == strAniName[(int)emAniIndex.Beanten1_2] || currentAni == strAniName[(int)emAniIndex.Beanten1_3])
            {
                float rewindT = AniBoss.state.GetCurrent(0).time - 0.1f;
                if (rewindT < 0)
                {
                    rewindT = 0;
                }
                AniBoss.state.GetCurrent(0).time = rewindT;
                yield break;
            }
        }

        AniBoss.state.SetAnimation(0, strAniName[(int)index], isLoop);
        beforAnimation = index;
        // A hit queues the idle loop right after itself on the track, so it needs no wait.
        if (index == currentBeaten)
        {
            AniBoss.state.AddAnimation(0, strAniName[(int)backIdle], true, 0);
        }
        else
        {
            // Waits for the entry's EndTime, then plays the skill sound for a real attack.
            yield return new WaitForSeconds(AniBoss.state.GetCurrent(0).EndTime);

            if (index == currentAttack && isFake == false)
            {
                CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.Boss_skill);
            }

            // beforAnimation is read after the wait, so if another call replaced the animation in
            // the meantime, that newer one decides; looping states, the lose ending and
            // isPlayingCancel all keep what is playing.
            if (beforAnimation != backIdle && beforAnimation != currentEndingWin && beforAnimation != currentEndingLose && beforAnimation != emAniIndex.sad && isPlayingCancel == false)
            {
                AniBoss.state.SetAnimation(0, strAniName[(int)backIdle], true);
                beforAnimation = backIdle;
            }
        }
    }

    /// <summary>
    /// Only base entries have voices: Attack1 and Attack2_1 stay silent when isFake, and variants
    /// such as Attack2_2 match no case.
    /// </summary>
    private void startVoice(emAniIndex index, bool isFake)
    {
        switch (index)
        {
            case emAniIndex.Attack2_1:
            case emAniIndex.Attack1:
                if(!isFake)
                {
                    CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.voice_boss_Attack);
                }
            break;

            case emAniIndex.Beanten1_1:
                CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.voice_boss_Damage);
            break;

            case emAniIndex.ending_lose1:
                CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.voice_boss_Run);

                break;
            case emAniIndex.ending_win1_1:
                CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.voice_boss_Win);
            break;

            case emAniIndex.sad:
                CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.voice_boss_Pain);
             break;

            case emAniIndex.event1_1:
                CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.voice_boss_Jibe);

            break;

            case emAniIndex.idle1_1:
            break;

        }
    }


	public void RunBoss()
	{
		StartCoroutine(WaitDestroy());
	}
	
	/// <summary>
	/// Moves the boss to the MapLine sorting layer, then deactivates it 2 s later, which runs
	/// OnDisable.
	/// </summary>
	private IEnumerator WaitDestroy()
	{
		AniBoss.GetComponent<Renderer>().sortingLayerName = "MapLine";
		yield return new WaitForSeconds(2f);
		gameObject.SetActive(false);
	}

    public void DownHp(emBossDamageSkillID skill, int Damage,bool isBallTurnUp)
	{
        // HP is not clamped and can go below zero; UpdateUIHp then shows 0%.
        S_hp -= Damage;
        UpdateUIHp();
		// The hit animation goes straight to CorSetAni, bypassing SetAni's throttle and its
		// StopAllCoroutines.
		StartCoroutine(CorDownHp());
        

        Vector3 vec = Singleton<MyUtil>.Instance.GetPosMainCamToUICam(Singleton<CBossManager>.Instance.BossTargetPos.position);
        // The damage number is placed at the boss target mapped into UI camera space, then
        // jittered by -0.2 to 0.1 in x and -0.1 to 0.1 in y so repeated hits do not stack.
        vec = new Vector3(vec.x + Random.Range(-0.2f, 0.1f), vec.y + Random.Range(-0.1f, 0.1f), vec.z);
        GameObject go = CPoolManager.Instance.Spawn(PoolType.BossDamage, vec);
        go.transform.localScale = Vector3.one;
        go.GetComponent<CBossDamage>().Play(go.transform.position, Damage.ToString());
		            
	}

    /// <summary>
    /// Sets backIdle to idle1_3 below 30% and idle1_2 below 70% of max HP; at 70% or more it is
    /// left unchanged.
    /// </summary>
    void UpdateUIHp()
	{
        if (S_hp < (S_maxHp * 0.3f))
        {
            backIdle = emAniIndex.idle1_3;
        }
        else if (S_hp < (S_maxHp * 0.7f))
        {
            backIdle = emAniIndex.idle1_2;
        }

        float fHpCount = (float)S_hp / (float)S_maxHp;

        Singleton<CBossManager>.Instance.UIHPBar.fillAmount = fHpCount;
        // The percentage is rounded up, so any positive HP shows at least 1%: 355 of 1000 gives
        // 35.5, shown as 36%, and 1 of 1000 shows 1%.
        int nHpCount = (int)Mathf.Ceil(fHpCount * 100.0f);

        if (nHpCount <= 0)
        {
            labelHp.text = "0%";
        }
        else
        {
            labelHp.text = nHpCount + "%";
        }
    }

    IEnumerator CorDownHp()
    {
        yield return StartCoroutine(CorSetAni(emAniIndex.Beanten1_1, false));
    }

    public void SetAction()
    {
        StartCoroutine(CorSetAction());
    }

    public IEnumerator CorSetAction()
    {
        // Each attack resets the guarded turn counter to maxTurn.
        S_currentTurn = maxTurn;
        StartCoroutine(CorSetAni(emAniIndex.Attack2_1, false));

        // The skill is chosen 0.6 s into the attack animation.
        yield return new WaitForSeconds(0.6f);
        // SelectorRelative picks a slot by the weights set in CorStart; this local skillID shadows
        // the field, which stays unchanged.
        int skillID = Singleton<MyProbSelector>.Instance.SelectorRelative(skillSelectProb);

        // Each skill sets how many targets to hit and asks the factory manager for that many
        // blocks; a result that matches no case leaves the count and targets from the previous
        // attack.
        switch (skillID)
        {
            case (int)emSkillID.ChageColor:
                skillOneShotNum = 3;
                tagetBlocks = Singleton<CFactoryManager>.Instance.guessToVec_Factory(skillOneShotNum, emBlockColors.emBlockColors_RainBowFactory);
                break;
            case (int)emSkillID.BalloonWithDisable:
                skillOneShotNum = 1;
                tagetBlocks = Singleton<CFactoryManager>.Instance.guessToVec_Factory(skillOneShotNum);
                break;
            case (int)emSkillID.BalloonAndDelBlock:
                skillOneShotNum = 3;
                tagetBlocks = Singleton<CFactoryManager>.Instance.guessToVec_Factory(skillOneShotNum);
                break;
            case (int)emSkillID.OilPad:
                skillOneShotNum = 1;
                tagetBlocks = Singleton<CFactoryManager>.Instance.guessToVec_BossOilSkill(skillOneShotNum);
                break;

        }

        // Expects tagetBlocks to hold at least skillOneShotNum entries; null entries are skipped.
        for (int i = 0; i < skillOneShotNum; i++)
        {
            if (tagetBlocks[i] == null)
            {
                continue;
            }

            transTmp = null;
            transTmp = (Transform)Instantiate(preBossFlyItem);
            transTmp.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
            scripteTmp = null;
            scripteTmp = transTmp.GetComponent<CBossFlyStar>();
            scripteTmp.fromVec = transSkillStartPos.position;
            scripteTmp.toVec = tagetBlocks[i].getCenterPos();
            scripteTmp.skillType = (emSkillID)skillID;
            // Only the first fly item is flagged as the start action.
            if (i == 0)
            {
                scripteTmp.isStartAction = true;
            }
            scripteTmp.FlyAction(tagetBlocks[i]);
        }

        yield return 0;
    }
}
