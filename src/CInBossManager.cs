/*
 * Holds the boss table for infinity mode and spawns, damages and removes the one current boss.
 * Init copies each row of the file manager's infinity boss list into a dictionary keyed by level,
 * filling any all-zero skill step with fixed values. Enter instantiates a prefab by boss index,
 * sets its HP and records it in m_objCurrentBoss together with an emTYPE. ApplyDamage and the HP
 * getters read that type to pick which boss component to call, and Remove clears both. Other code
 * reaches the manager through the static Instance set in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class CInBossManager : MonoBehaviour
{
    /// <summary>
    /// Tells which boss component the current boss object carries. NONE means no boss is active;
    /// Enter sets a type and Remove resets it.
    /// </summary>
    public enum emTYPE
    {
        NONE,
        PROG,
        EMPHY,
    }

    /// <summary>
    /// Shape of each boss's skill table: 3 steps of 6 values, 18 in all. GetSkillValue uses WIDTH
    /// and HEIGHT as its upper bounds.
    /// </summary>
    public enum emSKILLTABLE
    {
        WIDTH       = 6,
        HEIGHT      = 3,
        TOTAL       = (emSKILLTABLE.WIDTH * emSKILLTABLE.HEIGHT),
    };
    
    /// <summary>
    /// SKILL_STEP01 restarts numbering at 0, so its members share values with the earlier members
    /// (SKILL_STEP02 and SKILL01_UP_TIME are both 1) and cannot be told apart by value.
    /// </summary>
    public enum emPARAM
    {
        SKILL01_UP_CYCLE        = 0,
        SKILL01_UP_TIME,
        SKILL01_UP_LAYER01,
        SKILL01_UP_LAYER02,
        SKILL02_CYCLE,
        SKILL02_RANGE,
        SKILL_STEP01            = 0,
        SKILL_STEP02,
        SKILL_STEP03,
    }; 

	/// <summary>
	/// One row of boss data for a level. A nonzero m_IsEnter makes IsEnter report true, and
	/// m_listSkillSteps holds one list of values per skill step.
	/// </summary>
	public class BossElement
	{
		public int							m_Level;
		public int							m_BossIdx;
		public int							m_BossHP;
		public int							m_IsEnter;
        public int                          m_UseCountEnterSkill;
        public List<int>[]                  m_listSkillSteps;

		public BossElement( int lev, int boss, int hp, int isEnter, int skillUseCount, int[] step0, int[] step1, int[] step2 )
		{
			m_Level						= lev;
			m_BossIdx					= boss;
			m_BossHP					= hp;
			m_IsEnter					= isEnter;
            m_UseCountEnterSkill        = skillUseCount;

            // There are always three lists, one per step, so step indexes 0 to 2 exist even when a
            // source array is empty.
            m_listSkillSteps            = new List<int>[ 3 ];
            for( int idxStep = 0 ; idxStep < m_listSkillSteps.Length ; ++idxStep )
            {
                m_listSkillSteps[ idxStep ] = new List<int>();
            }

            // Each step array is added entry by entry into its own new list, so Init can later
            // overwrite values in these lists without writing into the caller's arrays.
            for( int idxData = 0 ; idxData < step0.Length ; ++idxData )
            {
                m_listSkillSteps[ 0 ].Add( step0[ idxData ] );
            }
            for( int idxData = 0 ; idxData < step1.Length ; ++idxData )
            {
                m_listSkillSteps[ 1 ].Add( step1[ idxData ] );
            }
            for( int idxData = 0 ; idxData < step2.Length ; ++idxData )
            {
                m_listSkillSteps[ 2 ].Add( step2[ idxData ] );
            }
		}

        /// <summary>
        /// Returns the value at index sort of step list step, or 0 when step is 3 or more or sort
        /// is 6 or more. For example, GetSkillValue(1, 4) reads the fifth value of the second step,
        /// while GetSkillValue(3, 0) gives 0.
        /// </summary>
        public int GetSkillValue( int step, int sort )
        {
            if( step >= (int)emSKILLTABLE.HEIGHT )
            {
                return 0;
            }
            if( sort >= (int)emSKILLTABLE.WIDTH )
            {
                return 0;
            }

            return m_listSkillSteps[ step ][ sort ];
        }
	}
	

	/// <summary>
	/// Set by whichever instance ran Awake last; it stays null until one has.
	/// </summary>
	static public CInBossManager m_Instance	= null;
    static public CInBossManager Instance
    {
        get
        {
            return m_Instance;
        }
    }

    /// <summary>
    /// Boss rows keyed by m_Level, filled by Init.
    /// </summary>
    private Dictionary<int, BossElement>    m_DicData;
    public GameObject       m_objCurrentBoss;
    public emTYPE           m_CurrentType;

    /// <summary>
    /// Lookup table for GetBossName; position 0 is the entry for no boss.
    /// </summary>
    private string[] m_BossName = new string[]
    {
        "BossNone",
        "BossFrog",
        "BossEmphy",
        "BossCrown",
        "Boss4",
        "Boss5",
        "Boss6",
        "Boss7",
        "Boss8",
    };

    // Use this for initialization

    private void Awake()
    {
        m_Instance = this;
        m_DicData = new Dictionary<int, BossElement>();

        // Init writes into m_DicData, so the dictionary has to be created first.
        Init();
    }

    public void Init()
    {
		// When the file manager has not been created, nothing is loaded and the table stays empty.
		if( SingletonNotCreate< CFileManger >.Instance != null )
		{
            for( int idx = 0 ; idx < SingletonNotCreate<CFileManger>.Instance.listInfinityBossInfo.Count ; idx++ )
            {
                BossElement element = new BossElement(
                    SingletonNotCreate< CFileManger >.Instance.listInfinityBossInfo[ idx ].m_nShowBossLevel,
                    SingletonNotCreate< CFileManger >.Instance.listInfinityBossInfo[ idx ].m_nBossIndex,
                    SingletonNotCreate< CFileManger >.Instance.listInfinityBossInfo[ idx ].m_nBossHp,
                    SingletonNotCreate< CFileManger >.Instance.listInfinityBossInfo[ idx ].m_nShowBoss,
                    SingletonNotCreate<CFileManger>.Instance.listInfinityBossInfo[idx].m_nSkillCount,
                    SingletonNotCreate< CFileManger >.Instance.listInfinityBossInfo[ idx ].GetSkillStep1(),
                    SingletonNotCreate< CFileManger >.Instance.listInfinityBossInfo[ idx ].GetSkillStep2(),
                    SingletonNotCreate< CFileManger >.Instance.listInfinityBossInfo[ idx ].GetSkillStep3()
                );
                // Dictionary.Add throws if two rows share the same level.
                m_DicData.Add( element.m_Level, element );
            }

            // 2015.06.22 코딩중일때 어드민툴이 완성되지 않아서 데이터를 하드코딩
            int sum = 0;
            int step = 0;
            // All three steps are checked the same way. The step's values are summed, and when the
            // sum is zero the first six entries are overwritten with fixed values that differ per
            // step. A step with any nonzero value keeps its loaded data.
            foreach( KeyValuePair< int, BossElement > pair in m_DicData )
            {
                sum = 0;
                step = 0;
                for( int idx = 0 ; idx < pair.Value.m_listSkillSteps[step].Count ; ++idx )
                {
                    sum += pair.Value.m_listSkillSteps[ step ][ idx ];
                }
                if( sum == 0 )
                {  
                    pair.Value.m_listSkillSteps[ step ][ 0 ] = 11;
                    pair.Value.m_listSkillSteps[ step ][ 1 ] = 00;
                    pair.Value.m_listSkillSteps[ step ][ 2 ] = 06;
                    pair.Value.m_listSkillSteps[ step ][ 3 ] = 00;
                    pair.Value.m_listSkillSteps[ step ][ 4 ] = 10;
                    pair.Value.m_listSkillSteps[ step ][ 5 ] = 02;
                }

                sum = 0;
                step = 1;
                for( int idx = 0 ; idx < pair.Value.m_listSkillSteps[step].Count ; ++idx )
                {
                    sum += pair.Value.m_listSkillSteps[ step ][ idx ];
                }
                if( sum == 0 )
                {  
                    pair.Value.m_listSkillSteps[ step ][ 0 ] = 10;
                    pair.Value.m_listSkillSteps[ step ][ 1 ] = 00;
                    pair.Value.m_listSkillSteps[ step ][ 2 ] = 07;
                    pair.Value.m_listSkillSteps[ step ][ 3 ] = 00;
                    pair.Value.m_listSkillSteps[ step ][ 4 ] = 09;
                    pair.Value.m_listSkillSteps[ step ][ 5 ] = 02;
                }

                sum = 0;
                step = 2;
                for( int idx = 0 ; idx < pair.Value.m_listSkillSteps[step].Count ; ++idx )
                {
                    sum += pair.Value.m_listSkillSteps[ step ][ idx ];
                }
                if( sum == 0 )
                {  
                    pair.Value.m_listSkillSteps[ step ][ 0 ] = 9;
                    pair.Value.m_listSkillSteps[ step ][ 1 ] = 00;
                    pair.Value.m_listSkillSteps[ step ][ 2 ] = 6;
                    pair.Value.m_listSkillSteps[ step ][ 3 ] = 7;
                    pair.Value.m_listSkillSteps[ step ][ 4 ] = 8;
                    pair.Value.m_listSkillSteps[ step ][ 5 ] = 2;
                }
            }
		}
    }

    /// <summary>
    /// Maps a boss index to its name. Any index below 0 or past the last entry gives "None", so
    /// GetBossName(9) returns "None".
    /// </summary>
    public string GetBossName(int idx)
    {
        if (idx < 0 || idx >= m_BossName.Length)
        {
            return "None";
        }

        return m_BossName[idx];
    }

	/// <summary>
	/// Returns the number of loaded levels, or 9 when none are loaded.
	/// </summary>
	public int GetCountElement()
	{
		if( m_DicData.Count == 0 )
		{
			return 9;
		}
        return m_DicData.Count;
    }
	/// <summary>
	/// Returns null instead of throwing when the level has no row; the methods below all check for
	/// that null.
	/// </summary>
	public BossElement GetElement( int lev )
	{
		if(	m_DicData.ContainsKey( lev ) == false )
		{
			return null;
		}


		return m_DicData[ lev ];
	}

	/// <summary>
	/// True only when the level has a row and its m_IsEnter is nonzero.
	/// </summary>
	public bool IsEnter( int lev )
	{
		BossElement element	= GetElement( lev );
		
		if( element != null )
		{
			if( element.m_IsEnter != 0 )
			{
				return true;
			}
		}

		return false;
	}
    /// <summary>
    /// Spawns the boss for a level under this object and makes it the current boss. Boss index 2
    /// uses the Emphy prefab. Every other index, and a level with no row (treated as index 0),
    /// falls through to the default Frog prefab. MaxHP comes from the row, or 10000 without one,
    /// and NowHP starts equal to MaxHP.
    /// </summary>
    public void Enter( int lev )
    {
        BossElement element = GetElement(lev);

        switch(element != null ? element.m_BossIdx : 0)
        {
            default:
                {
                    GameObject prefab = Resources.Load("Prefabs/InfinityScene/InBossFrog") as GameObject;
                    GameObject obj = (GameObject)Instantiate(prefab);
                    obj.transform.SetParent(gameObject.transform);
                    obj.GetComponent<CInBossFrog>().RunEnter();
                    m_objCurrentBoss = obj;
                    // m_CurrentType has to match the spawned component, because ApplyDamage and
                    // the HP getters choose the component by it.
                    m_CurrentType = emTYPE.PROG;

                    if (element == null)
                    {
                        obj.GetComponent<CInBossFrog>().MaxHP = 10000;
                    }
                    else
                    {
                        obj.GetComponent<CInBossFrog>().MaxHP = element.m_BossHP;
                    }
                    obj.GetComponent<CInBossFrog>().NowHP = obj.GetComponent<CInBossFrog>().MaxHP;
                }
                break;
            case 2:
                {
                    GameObject prefab = Resources.Load("Prefabs/InfinityScene/InBossEmphy") as GameObject;
                    GameObject obj = (GameObject)Instantiate(prefab);
                    obj.transform.SetParent(gameObject.transform);
                    obj.GetComponent<CInBossEmphy>().RunEnter();
                    m_objCurrentBoss = obj;
                    m_CurrentType = emTYPE.EMPHY;

                    if (element == null)
                    {
                        obj.GetComponent<CInBossEmphy>().MaxHP = 10000;
                    }
                    else
                    {
                        obj.GetComponent<CInBossEmphy>().MaxHP = element.m_BossHP;
                    }
                    obj.GetComponent<CInBossEmphy>().NowHP = obj.GetComponent<CInBossEmphy>().MaxHP;
                }
                break;
        }
    }

	/// <summary>
	/// Creates a new Emphy boss instance when the level's boss index is 2 and returns null
	/// otherwise, including for unknown levels. The instance is neither parented nor recorded as
	/// the current boss.
	/// </summary>
	public GameObject GetBoss( int lev )
	{
        BossElement element = GetElement(lev);
		GameObject objBoss	= null;

        if (element == null)
        {
            return objBoss;
        }

        switch (element.m_BossIdx)
        {
            case 2:
                {
                    GameObject prefab = Resources.Load("Prefabs/InfinityScene/InBossEmphy") as GameObject;
                    objBoss = (GameObject)Instantiate(prefab);
                }
                break;
        }

        return objBoss;
    }

	/// <summary>
	/// Gives 45 for a level whose boss index is 2 and 0 for every other level, known or not.
	/// </summary>
	public int GetBossStageLevel( int lev )
	{
        BossElement element = GetElement(lev);
		int stageLevel	= 0;

		if( element == null )
		{
			return stageLevel;
		}

        switch (element.m_BossIdx)
        {
            case 2:
                {
                    stageLevel = 45;
                }
                break;
        }

        return stageLevel;
	}

    /// <summary>
    /// Destroys the current boss and resets the type to NONE; with no boss spawned it does nothing.
    /// </summary>
    public void Remove()
    {
        if (m_objCurrentBoss == null)
        {
            return;
        }

        Destroy(m_objCurrentBoss);
        m_objCurrentBoss = null;
        m_CurrentType = emTYPE.NONE;
    }

    /// <summary>
    /// Forwards the damage to whichever component m_CurrentType names. With no boss, or with type
    /// NONE, nothing happens.
    /// </summary>
    public void ApplyDamage(int damage)
    {
        if (m_objCurrentBoss == null)
        {
            return;
        }

        int nowHP = 0;
        if (m_CurrentType == emTYPE.PROG)
        {
            nowHP = m_objCurrentBoss.GetComponent<CInBossFrog>().ApplyDamage(damage);
        }
        else if (m_CurrentType == emTYPE.EMPHY)
        {
            nowHP = m_objCurrentBoss.GetComponent<CInBossEmphy>().ApplyDamage(damage);
        }
    }

    /// <summary>
    /// Reads NowHP from the current boss's component, or returns 0 when there is no boss or the
    /// type matches neither component.
    /// </summary>
    public int GetCurrentBossNowHP()
    {
        if (m_objCurrentBoss == null)
        {
            return 0;
        }
        if (m_CurrentType == emTYPE.PROG)
        {
            return m_objCurrentBoss.GetComponent<CInBossFrog>().NowHP;
        }
        else if (m_CurrentType == emTYPE.EMPHY)
        {
            return m_objCurrentBoss.GetComponent<CInBossEmphy>().NowHP;
        }

        return 0;
    }

    public int GetCurrentBossMaxHP()
    {
        if (m_objCurrentBoss == null)
        {
            return 0;
        }
        if (m_CurrentType == emTYPE.PROG)
        {
            return m_objCurrentBoss.GetComponent<CInBossFrog>().MaxHP;
        }
        else if (m_CurrentType == emTYPE.EMPHY)
        {
            return m_objCurrentBoss.GetComponent<CInBossEmphy>().MaxHP;
        }
        return 0;
    }

    /// <summary>
    /// Fraction of HP left, NowHP divided by MaxHP; for example, 2500 of 10000 gives 0.25. Returns
    /// 0 when no boss is spawned.
    /// </summary>
    public float GetCurrentBossRateHP()
    {
        if (m_objCurrentBoss == null)
        {
            return 00.0f;
        }      
        return (float)GetCurrentBossNowHP() / (float)GetCurrentBossMaxHP();
    }
}
