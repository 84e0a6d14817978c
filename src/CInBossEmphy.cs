/*
 * Drives a boss that sits above the block board: it slides in, attacks the board on timers, swaps
 * its idle art as HP drops, and leaves once HP reaches zero. Each phase is a coroutine whose name
 * matches an emSTATE value. A phase sets m_State and calls NextState, which starts the coroutine
 * of that name. The health phases call SetHealth every frame and hand over as soon as the HP band
 * changes. Attacks run as separate coroutines started by UseSkillProcess, so they overlap the
 * phase loop, while RunReservedEnter is a second entry path that shows the boss briefly and then
 * destroys it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CInBossEmphy : MonoBehaviour
{
	/// <summary>
	/// RunAction maps each value to a Spine clip base name before the injury suffix is added.
	/// </summary>
	public enum emACTION
	{
		IDLE,
		DAMAGE,
		SKILL01,
		SKILL02,
	}

	/// <summary>
	/// Each name is the exact name of a private coroutine method that NextState finds by
	/// reflection, so renaming only one side breaks the move into that phase.
	/// </summary>
	public enum emSTATE
	{
		CorENTER,
		CorGOOD,
		CorSLIGHT_INJURY,
		CorSERIOUS_INJURY,
		CorDIED,
		CorLEAVE,
		CorReservedENTER,
		CorReservedLEAVE,
	}

	/// <summary>
	/// RunEnter sets neither HP value; the caller fills them through the fields or properties, and
	/// SetHealth compares m_NowHP against fractions of m_MaxHP.
	/// </summary>
	public int m_MaxHP = 0;
	public int m_NowHP = 0;

	public int NowHP
	{
		get { return m_NowHP; }
		set { m_NowHP = value; }
	}

	public int MaxHP
	{
		get { return m_MaxHP; }
		set { m_MaxHP = value; }
	}


	Animator m_Animator;
	SkeletonAnimation m_aniSkeleton;

	public GameObject m_objSkeleton = null;
	public GameObject m_objShotStart = null;

	/// <summary>
	/// Scratch vector reused for every position this class sets.
	/// </summary>
	Vector3 m_TempPos;

	private float m_SkillTimer;
	private float m_BlockUpTimer;

	private Vector3 m_ShotOrig;
	private Vector3 m_ShotGoal;

	private float m_Timer = 0;

	private CInBossManager.BossElement m_pBossInfo;
	/// <summary>
	/// Persists across all health phases and drives the one-in-three skill rotation in
	/// UseSkillProcess; the opening burst in CorGOOD does not advance it.
	/// </summary>
	private int m_UseSkillCount = 0;
	/// <summary>
	/// Seconds until the next regular skill, shared by the three health coroutines; only CorGOOD
	/// reloads it on entry.
	/// </summary>
	private float m_UseSkillTimer = 0;

	private emSTATE m_State = emSTATE.CorENTER;

	private CInBlock m_BlockTarget;

	private Coroutine m_CurrentCoroutine = null;

	/// <summary>
	/// Hides the object right after caching components, so the boss stays invisible until an entry
	/// method activates it; m_objSkeleton must be assigned.
	/// </summary>
	void Awake()
	{
		m_Animator = GetComponent<Animator>();
		m_TempPos = new Vector3();

		m_aniSkeleton = m_objSkeleton.GetComponent<SkeletonAnimation>();

		gameObject.SetActive(false);

		m_ShotOrig = new Vector3();
		m_ShotGoal = new Vector3();
	}

	/// <summary>
	/// Must run before the health phases, because CorGOOD and UseSkillProcess read m_pBossInfo; the
	/// boss starts off-screen at y 13.
	/// </summary>
	public void RunEnter()
	{
		m_pBossInfo = CInBossManager.Instance.GetElement(12);

		m_TempPos.Set(1.1f, 13.0f, 0.0f);
		transform.position = m_TempPos;

		gameObject.SetActive(true);

		m_State = emSTATE.CorENTER;
		NextState();
	}

	/// <summary>
	/// The health loops call this every frame. With m_MaxHP 100: 71 gives GOOD, 70 gives SLIGHT (70
	/// is not above 70), 30 gives SERIOUS, 0 gives DIED. Changing m_State here is what ends the
	/// calling loop.
	/// </summary>
	void SetHealth()
	{
		// Only m_IsGamePause freezes the clip; m_IsPause does not.
		if(CInBlockGame.Instance.m_IsGamePause == true)
		{
			m_aniSkeleton.state.GetCurrent(0).TimeScale = 0;
		}
		else
		{
			m_aniSkeleton.state.GetCurrent(0).TimeScale = 1;
		}

		if(m_NowHP > m_MaxHP * 0.7f)
		{
			m_State = emSTATE.CorGOOD;
		}
		else if(m_NowHP > m_MaxHP * 0.3f)
		{
			m_State = emSTATE.CorSLIGHT_INJURY;
		}
		else if(m_NowHP > 0)
		{
			m_State = emSTATE.CorSERIOUS_INJURY;
		}
		else
		{
			m_State = emSTATE.CorDIED;
		}
	}

	/// <summary>
	/// The suffix comes from the current m_State, so DAMAGE during CorSERIOUS_INJURY plays
	/// "beaten3"; any other state adds no suffix.
	/// </summary>
	void RunAction(emACTION act, bool isLoop = false)
	{
		string strAni = string.Empty;

		if(act == emACTION.SKILL01)
		{
			strAni = "bossattack";

			if(SingletonNotCreate<CInfinitySoundManager>.Instance != null)
				SingletonNotCreate<CInfinitySoundManager>.Instance.PlayOneShot(CInfinitySoundManager.EFFECT_SOUND.SE_voice_boss_Attack1);
		}
		else if(act == emACTION.SKILL02)
		{
			strAni = "attack";

			if(SingletonNotCreate<CInfinitySoundManager>.Instance != null)
				SingletonNotCreate<CInfinitySoundManager>.Instance.PlayOneShot(CInfinitySoundManager.EFFECT_SOUND.SE_voice_boss_Attack2);
		}
		else if(act == emACTION.DAMAGE)
		{
			strAni = "beaten";
		}
		else
		{
			strAni = "idle";
		}

		if(m_State == emSTATE.CorSLIGHT_INJURY)
		{
			strAni += "2";
		}
		else if(m_State == emSTATE.CorSERIOUS_INJURY)
		{
			strAni += "3";
		}

		m_aniSkeleton.state.SetAnimation(0, strAni, isLoop);
	}

	/// <summary>
	/// Returns the HP left, clamped at zero. The phase change is left to SetHealth on the next
	/// frame. The hit clip plays only over an idle variant, so it never cuts off an attack clip,
	/// and it does not play on a killing blow.
	/// </summary>
	public int ApplyDamage(int damage)
	{
		if(SingletonNotCreate<CInfinitySoundManager>.Instance != null)
			SingletonNotCreate<CInfinitySoundManager>.Instance.PlayOneShot(CInfinitySoundManager.EFFECT_SOUND.SE_voice_boss_Damage);

		m_NowHP -= damage;

		if(m_NowHP <= 0)
		{
			m_NowHP = 0;
		}

		if(m_NowHP > 0)
		{
			if(m_aniSkeleton.state.GetCurrent(0).animation.name == "idle" || m_aniSkeleton.state.GetCurrent(0).animation.name == "idle2" || m_aniSkeleton.state.GetCurrent(0).animation.name == "idle3")
			{
				RunAction(emACTION.DAMAGE, false);
			}
		}

		return m_NowHP;
	}

	/// <summary>
	/// Resets the game's shared rise timer and count and drops pending rising blocks before the
	/// fight starts.
	/// </summary>
	IEnumerator CorENTER()
	{
		CInBlockGame.Instance.m_BlockUpTimer = 0.0f;
		CInBlockGame.Instance.m_nRiseCount = 0;
		CInBlockGame.Instance.m_CInBlockMake.ClearGoUpBlock();

		m_Animator.Play("InBossEmphyEnter");

		// Play takes effect on a later Animator update; without this yield, the IsName check could
		// still see the previous state and skip the wait.
		yield return null;

		while(m_Animator.GetCurrentAnimatorStateInfo(0).IsName("InBossEmphyEnter"))
		{
			yield return null;
		}

		m_TempPos.Set(1.1f, 0.0f, 0.0f);
		transform.position = m_TempPos;

		yield return null;

		m_State = emSTATE.CorGOOD;
		NextState();
	}

	IEnumerator CorGOOD()
	{
		m_Timer = 0;
		m_UseSkillTimer = m_pBossInfo.GetSkillValue(0, 0);

		m_aniSkeleton.state.SetAnimation(0, "idle", true);

		// Opening burst. Example: with m_UseCountEnterSkill 2, block-ups fire after 0.1 s and 2.6
		// s of unpaused time. UseSkillProcess(0) then takes over, with the timer reloaded at the
		// last burst attack.
		int useSkillCount = m_pBossInfo.m_UseCountEnterSkill;
		float attackTimer = 0.1f;

		yield return null;

		while(m_State == emSTATE.CorGOOD)
		{
			if(useSkillCount > 0)
			{
				float passedTime = Time.deltaTime;

				if(CInBlockGame.Instance.m_IsGamePause == true || CInBlockGame.Instance.m_IsPause == true)
				{
					passedTime = 0;
				}

				if(attackTimer > 0)
				{
					attackTimer -= passedTime;

					if(attackTimer <= 0)
					{
						m_UseSkillTimer = m_pBossInfo.GetSkillValue(0, 0);
						int count1 = m_pBossInfo.GetSkillValue(0, 2);
						int count2 = m_pBossInfo.GetSkillValue(0, 3);
						StartCoroutine(CorSkillBlockUp(count1, count2));
						useSkillCount--;
						attackTimer = 2.5f;
					}
				}
			}
			else
			{
				UseSkillProcess(0);
			}

			// Once a non-idle clip has run its full Duration, the boss goes back to the looping
			// idle; m_Timer uses raw deltaTime, so pause flags do not stop it.
			if(m_aniSkeleton.state.GetCurrent(0).animation.name != "idle")
			{
				m_Timer += Time.deltaTime;

				if(m_Timer > m_aniSkeleton.state.GetCurrent(0).animation.Duration)
				{
					m_aniSkeleton.state.SetAnimation(0, "idle", true);
				}
			}
			else
			{
				m_Timer = 0;
			}

			SetHealth();

			yield return null;
		}

		// Reached once SetHealth picks another band.
		NextState();
	}

	/// <summary>
	/// Does not reload m_UseSkillTimer, so the countdown carries over from the previous phase;
	/// later reloads read skill row 1.
	/// </summary>
	IEnumerator CorSLIGHT_INJURY()
	{
		m_Timer = 0;

		m_aniSkeleton.state.SetAnimation(0, "idle2", true);

		yield return null;

		while(m_State == emSTATE.CorSLIGHT_INJURY)
		{
			if(m_aniSkeleton.state.GetCurrent(0).animation.name != "idle2")
			{
				m_Timer += Time.deltaTime;

				if(m_Timer > m_aniSkeleton.state.GetCurrent(0).animation.Duration)
				{
					m_aniSkeleton.state.SetAnimation(0, "idle2", true);
				}
			}
			else
			{
				m_Timer = 0;
			}

			SetHealth();

			UseSkillProcess(1);

			yield return null;
		}

		NextState();
	}

	/// <summary>
	/// Same pattern as CorSLIGHT_INJURY, with idle3 and skill row 2.
	/// </summary>
	IEnumerator CorSERIOUS_INJURY()
	{
		m_Timer = 0;

		m_aniSkeleton.state.SetAnimation(0, "idle3", true);

		yield return null;

		while(m_State == emSTATE.CorSERIOUS_INJURY)
		{
			if(m_aniSkeleton.state.GetCurrent(0).animation.name != "idle3")
			{
				m_Timer += Time.deltaTime;

				if(m_Timer > m_aniSkeleton.state.GetCurrent(0).animation.Duration)
				{
					m_aniSkeleton.state.SetAnimation(0, "idle3", true);
				}
			}
			else
			{
				m_Timer = 0;
			}

			SetHealth();

			UseSkillProcess(2);

			yield return null;
		}

		NextState();
	}

	/// <summary>
	/// Setting m_IsPause also stops the countdowns in UseSkillProcess. The death clip loops, so
	/// waiting one Duration covers one pass; WaitForSeconds ignores the game's pause flags.
	/// </summary>
	IEnumerator CorDIED()
	{
		CInBlockGame.Instance.m_IsPause = true;

		m_aniSkeleton.state.SetAnimation(0, "death", true);

		yield return new WaitForSeconds(m_aniSkeleton.state.GetCurrent(0).animation.Duration);

		m_State = emSTATE.CorLEAVE;
		NextState();
	}

	IEnumerator CorLEAVE()
	{
		m_Animator.Play("InBossEmphyLeave");

		yield return null;

		while(m_Animator.GetCurrentAnimatorStateInfo(0).IsName("InBossEmphyLeave"))
		{
			yield return null;
		}

		yield return null;

		// The boss object stays in place; only the game state changes.
		CInBlockGame.Instance.State = CInBlockGame.emSTATE.CorGameBossWin;

		m_CurrentCoroutine = null;
	}

	/// <summary>
	/// The target must be a non-public instance method with no parameters that returns IEnumerator.
	/// If no method matches, GetMethod returns null and Invoke throws. Each caller returns right
	/// after this call, so only the new phase keeps running.
	/// </summary>
	protected void NextState()
	{
		string methodName = m_State.ToString();

		System.Reflection.MethodInfo nextMethod = GetType().GetMethod(methodName, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		m_CurrentCoroutine = StartCoroutine((IEnumerator)nextMethod.Invoke(this, null));
	}

	IEnumerator CorSkillBlockColorChange(int range)
	{
		List<int> listColor = new List<int>();

		yield return new WaitForSeconds(0.5f);

		RunAction(emACTION.SKILL02, false);

		CInBlockDownTable.Element elem = CInBlockDownTable.Instance.GetElement(CInBlockGame.Instance.m_nLevel);
		List<CInBlock> listBlock;

		// A range of 2 searches 0.8 around the target's transform position; any other value
		// searches 1.3 around its centre.
		if(range == 2)
		{
			m_TempPos = m_BlockTarget.transform.position;
			listBlock = CInBlockManager.Instance.GetBlockListInRadius(m_TempPos, 0.8f, 6);
		}
		else
		{
			m_TempPos = m_BlockTarget.GetCenter();
			listBlock = CInBlockManager.Instance.GetBlockListInRadius(m_TempPos, 1.3f, 6);
		}

		for(int i = 0; i < listBlock.Count; i++)
		{
			listColor.Clear();

			for(int nColor = 0; nColor < elem.m_UseColorCnt; nColor++)
			{
				listColor.Add(nColor);
			}

			int idxNow = listBlock[i].GetIndex();
			// RemoveAt works by position, which equals the colour value because the list is
			// 0..n-1. With 4 colours and current colour 2, this leaves {0,1,3}, so the new colour
			// always differs. The current index must be below m_UseColorCnt, and at least two
			// colours are needed.
			listColor.RemoveAt(idxNow);

			// Random.Range with ints excludes the upper bound.
			int idxNew = listColor[Random.Range(0, listColor.Count)];

			GameObject shotting = Instantiate(CInBlockGame.Instance.m_preBossShot) as GameObject;

			if(shotting != null)
			{
				m_ShotOrig = m_objShotStart.transform.position;
				m_ShotGoal = listBlock[i].GetCenter();

				shotting.transform.SetParent(CInBlockGame.Instance.gameObject.transform);
				// The shot carries the tile index and the new colour; applying the change is left
				// to CInBossShot.
				shotting.GetComponent<CInBossShot>().SetShot(listBlock[i].GetTileIndex(), idxNew, m_ShotOrig, m_ShotGoal);
			}
		}
	}

	/// <summary>
	/// Timeline: attack clip at once, voice at 1.0 s, warning sound at 1.2 s with the rise queued,
	/// and the rise count published at 2.4 s.
	/// </summary>
	IEnumerator CorSkillBlockUp(int layer1, int layer2)
	{
		RunAction(emACTION.SKILL01, false);

		yield return new WaitForSeconds(1.0f);

		if(SingletonNotCreate<CInfinitySoundManager>.Instance != null)
			SingletonNotCreate<CInfinitySoundManager>.Instance.PlayOneShot(CInfinitySoundManager.EFFECT_SOUND.SE_voice_boss_Attack1);

		yield return new WaitForSeconds(0.2f);

		if(SingletonNotCreate<CInfinitySoundManager>.Instance != null)
			SingletonNotCreate<CInfinitySoundManager>.Instance.PlayOneShot(CInfinitySoundManager.EFFECT_SOUND.SE_warning);

		CInBlockGame.Instance.m_CInBlockMake.ClearGoUpBlock();
		// Any rise queued earlier is cleared first; layer2 is inserted before layer1.
		CInBlockGame.Instance.m_CInBlockMake.InsertReservedRiseLayer(CInBlockGame.Instance.m_nLevel, layer2, true);
		CInBlockGame.Instance.m_CInBlockMake.InsertReservedRiseLayer(CInBlockGame.Instance.m_nLevel, layer1, true);

		int[] res = CInBlockGame.Instance.m_CInBlockMake.GetRiseLayerInfo(0);

		// Each slot other than -1 turns on the warning at the same index, so m_objWarnigs needs at
		// least res.Length entries. The first four slots get 2.88 and the rest get 0.
		for(int i = 0; i < res.Length; i++)
		{
			if(res[i] != -1)
			{
				CInBlockGame.Instance.m_objWarnigs[i].SetActive(true);

				if(i < 4)
				{
					CInBlockGame.Instance.m_objWarnigs[i].GetComponent<CInBlockWarning>().SetWarning(2.88f);
				}
				else
				{
					CInBlockGame.Instance.m_objWarnigs[i].GetComponent<CInBlockWarning>().SetWarning(0);
				}
			}
		}

		yield return new WaitForSeconds(1.2f);

		CInBlockGame.Instance.m_nRiseCount = CInBlockGame.Instance.m_CInBlockMake.GetRiseLayerCount();
	}

	/// <summary>
	/// Rotation by m_UseSkillCount: 0, 3, 6 fire a block-up and the others a colour change. If the
	/// table gives an interval of zero or less, the timer stays at zero and no further regular
	/// skill fires until CorGOOD reloads it.
	/// </summary>
	void UseSkillProcess(int skillStep)
	{
		if(m_UseSkillTimer > 0)
		{
			float passedTime = Time.deltaTime;

			if(CInBlockGame.Instance.m_IsGamePause == true || CInBlockGame.Instance.m_IsPause == true)
			{
				passedTime = 0;
			}

			m_UseSkillTimer -= passedTime;

			if(m_UseSkillTimer <= 0)
			{
				m_UseSkillTimer = 0;

				if(m_UseSkillCount % 3 == 0)
				{
					m_UseSkillTimer = m_pBossInfo.GetSkillValue(skillStep, 0);
					int count1 = m_pBossInfo.GetSkillValue(skillStep, 2);
					int count2 = m_pBossInfo.GetSkillValue(skillStep, 3);
					StartCoroutine(CorSkillBlockUp(count1, count2));
				}
				else
				{
					m_UseSkillTimer = m_pBossInfo.GetSkillValue(skillStep, 4);
					int range = m_pBossInfo.GetSkillValue(skillStep, 5);

					// When no stopped block is found, the skill is skipped, but the timer is still
					// reloaded and the count still advances.
					m_BlockTarget = CInBlockManager.Instance.GetRandomBlock(CInBlock.emSTATE.CorSTOP, 6);

					if(m_BlockTarget != null)
					{
						StartCoroutine(CorSkillBlockColorChange(range));
					}
				}

				m_UseSkillCount++;
			}
		}
	}

	/// <summary>
	/// Loads no m_pBossInfo and never reaches the health phases. It enters at x 2.5, waits, refills
	/// HP and then destroys itself.
	/// </summary>
	public void RunReservedEnter()
	{
		m_TempPos.Set(2.5f, 13.0f, 0.0f);
		transform.position = m_TempPos;

		gameObject.SetActive(true);

		m_State = emSTATE.CorReservedENTER;
		NextState();
	}

	IEnumerator CorReservedENTER()
	{
		m_Animator.Play("InBossEmphyReservedEnter");

		yield return null;

		while(m_Animator.GetCurrentAnimatorStateInfo(0).IsName("InBossEmphyReservedEnter"))
		{
			yield return null;
		}

		m_TempPos.Set(2.5f, 5.0f, 0.0f);
		transform.position = m_TempPos;

		yield return new WaitForSeconds(5.0f);

		// HP is refilled before the leave phase starts.
		m_NowHP = m_MaxHP;

		m_State = emSTATE.CorReservedLEAVE;
		NextState();
	}

	IEnumerator CorReservedLEAVE()
	{
		m_Animator.Play("InBossEmphyReservedLeave");

		yield return null;

		while(m_Animator.GetCurrentAnimatorStateInfo(0).IsName("InBossEmphyReservedLeave"))
		{
			yield return null;
		}

		yield return null;

		m_CurrentCoroutine = null;
		// Ends this path for good; any reference held elsewhere now points to a destroyed object.
		Destroy(gameObject);
	}
}
