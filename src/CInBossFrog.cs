/*
 * Runs a second boss of the same design. It enters from above, attacks the block board on timers,
 * shows injury art by HP band, and leaves on zero HP. Phases are coroutines named after emSTATE
 * values and chained through NextState by reflection. Each health phase polls SetHealth once per
 * frame and ends when the band changes. Attack coroutines are started from UseSkillProcess and run
 * alongside the phase loop. There is only the normal entry path, and the object is not destroyed
 * after winning.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CInBossFrog : MonoBehaviour
{
	public enum emACTION
	{
		IDLE,
		DAMAGE,
		SKILL01,
		SKILL02,
	}

	/// <summary>
	/// Names must match the private coroutine methods that NextState looks up by name.
	/// </summary>
	public enum emSTATE
	{
		CorENTER,
		CorGOOD,
		CorSLIGHT_INJURY,
		CorSERIOUS_INJURY,
		CorDIED,
		CorLEAVE,
	}

	/// <summary>
	/// Not set by RunEnter; SetHealth bands are fractions of m_MaxHP.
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

	Vector3 m_TempPos;

	private float m_SkillTimer;
	private float m_BlockUpTimer;

	private Vector3 m_ShotOrig;
	private Vector3 m_ShotGoal;

	private float m_Timer = 0;

	private CInBossManager.BossElement m_pBossInfo;
	/// <summary>
	/// Drives the block-up versus colour-change rotation across all health phases; the entry burst
	/// leaves it at zero.
	/// </summary>
	private int m_UseSkillCount = 0;
	/// <summary>
	/// Shared countdown to the next regular skill; only CorGOOD reloads it on entry.
	/// </summary>
	private float m_UseSkillTimer = 0;

	private emSTATE m_State = emSTATE.CorENTER;

	private CInBlock m_BlockTarget;

	private Coroutine m_CurrentCoroutine = null;

	/// <summary>
	/// The object deactivates itself so nothing shows until RunEnter.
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
	/// Uses skill table row 6. It must run before the health phases, which read m_pBossInfo.
	/// </summary>
	public void RunEnter()
	{
		m_pBossInfo = CInBossManager.Instance.GetElement(6);

		m_TempPos.Set(1.1f, 13.0f, 0.0f);
		transform.position = m_TempPos;

		gameObject.SetActive(true);

		m_State = emSTATE.CorENTER;
		NextState();
	}

	/// <summary>
	/// Example with m_MaxHP 50: 36 gives GOOD, 35 gives SLIGHT, 15 gives SERIOUS, 0 gives DIED.
	/// Only m_IsGamePause freezes the clip.
	/// </summary>
	void SetHealth()
	{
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
	/// Here only SKILL02 plays a voice; the SKILL01 voice comes later, from CorSkillBlockUp. Injury
	/// states add "2" or "3" to the clip name.
	/// </summary>
	void RunAction(emACTION act, bool isLoop = false)
	{
		string strAni = string.Empty;

		if(act == emACTION.SKILL01)
		{
			strAni = "bossattack";
		}
		else if(act == emACTION.SKILL02)
		{
			if(SingletonNotCreate<CInfinitySoundManager>.Instance != null)
				SingletonNotCreate<CInfinitySoundManager>.Instance.PlayOneShot(CInfinitySoundManager.EFFECT_SOUND.SE_voice_boss_Attack2);

			strAni = "attack";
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
	/// Clamps HP at zero and plays a hit clip only over an idle variant. The phase switch waits for
	/// the next SetHealth call.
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

	IEnumerator CorENTER()
	{
		CInBlockGame.Instance.m_BlockUpTimer = 0.0f;
		CInBlockGame.Instance.m_nRiseCount = 0;
		CInBlockGame.Instance.m_CInBlockMake.ClearGoUpBlock();

		m_Animator.Play("InBossFrogEnter");

		// Waits one frame so the Animator has entered the entry clip before the IsName loop checks
		// it.
		yield return null;

		while(m_Animator.GetCurrentAnimatorStateInfo(0).IsName("InBossFrogEnter"))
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

		// Burst of block-ups at 0.1 s and then every 2.5 s of unpaused time; when
		// m_UseCountEnterSkill is zero or less, the regular rotation starts at once.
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

			// Returns to the looping idle after a non-idle clip has run its Duration.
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

		NextState();
	}

	/// <summary>
	/// The skill timer carries over from the previous phase; reloads use row 1.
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
	/// Reloads use row 2.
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
	/// m_IsPause stops the skill countdowns. The wait covers one pass of the looping death clip.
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
		m_Animator.Play("InBossFrogLeave");

		yield return null;

		while(m_Animator.GetCurrentAnimatorStateInfo(0).IsName("InBossFrogLeave"))
		{
			yield return null;
		}

		yield return null;

		CInBlockGame.Instance.State = CInBlockGame.emSTATE.CorGameBossWin;

		m_CurrentCoroutine = null;
	}

	/// <summary>
	/// Starts the coroutine whose name equals m_State; a missing method makes Invoke throw.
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

		// A range of 2 uses radius 0.8 around the transform; otherwise 1.3 around the centre.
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
			// Removing by position removes the current colour, because values equal positions.
			// With 3 colours and current 0, {1,2} remain.
			listColor.RemoveAt(idxNow);

			int idxNew = listColor[Random.Range(0, listColor.Count)];

			GameObject shotting = Instantiate(CInBlockGame.Instance.m_preBossShot) as GameObject;

			if(shotting != null)
			{
				m_ShotOrig = m_objShotStart.transform.position;
				m_ShotGoal = listBlock[i].GetCenter();

				shotting.transform.SetParent(CInBlockGame.Instance.gameObject.transform);
				shotting.GetComponent<CInBossShot>().SetShot(listBlock[i].GetTileIndex(), idxNew, m_ShotOrig, m_ShotGoal);
			}
		}
	}

	/// <summary>
	/// Queues layer2 then layer1 after clearing earlier rises, shows warnings for slots other than
	/// -1, and publishes the rise count 1.2 s later.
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
		CInBlockGame.Instance.m_CInBlockMake.InsertReservedRiseLayer(CInBlockGame.Instance.m_nLevel, layer2, true);
		CInBlockGame.Instance.m_CInBlockMake.InsertReservedRiseLayer(CInBlockGame.Instance.m_nLevel, layer1, true);

		int[] res = CInBlockGame.Instance.m_CInBlockMake.GetRiseLayerInfo(0);

		for(int i = 0; i < res.Length; i++)
		{
			if(res[i] != -1)
			{
				CInBlockGame.Instance.m_objWarnigs[i].SetActive(true);

				// The first four warnings get 2.88 and later ones get 0.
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

				// Every third trigger, starting with the first, is a block-up; the others are
				// colour changes.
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

					// When no stopped block is found, the count still advances and the timer is
					// still reloaded.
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
}
