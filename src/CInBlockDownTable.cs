/*
 * Holds per-level settings for falling four-cell blocks and uses them to choose each block's
 * colors. Awake registers the component as the shared instance and builds a dictionary keyed by
 * level. The rows come from CFileManger's list, or from a built-in 20-level table when that
 * manager is absent, and Awake then prepares one block for level 1. GetReservedBlock hands out the
 * prepared block and at once prepares the next, so callers stay one block ahead. GetBlockIndex
 * draws a shape pattern from the level's three shape weights, then draws colors from its first
 * m_UseColorCnt color weights through MyProbSelector.
 */
using UnityEngine;
using System.Collections.Generic;


public class CInBlockDownTable : MonoBehaviour
{

	public class Element
	{
		public int				m_Level;
		public int				m_PerShapeAll;			// 모두 출현할 확률
		public int				m_PerShape2X2;			// 2x2가 출현할 확률
		public int				m_PerShape1X3;			// 1x3가 출현할 확률
		public int				m_NextLevelBlockCount;	// 몇개 블럭이 쌓여지면 다음 레벨로 갈지..
		public float			m_SpeedUpPercent;		// 다음레벨에서 스피드 업.
		/// <summary>
		/// Only the first m_UseColorCnt entries of the six-entry m_listPerColor are read, so a
		/// count above six makes GetBlockIndex index past the list.
		/// </summary>
		public int				m_UseColorCnt;			// 사용할 색갈.
		public List<int>		m_listPerColor;			// 각 색갈별 출현 확률.
		public int				m_IsClearTime;			// 이 레벨에서 스테이지가 Clear되는가?

		public Element()
		{ 
		}

		public Element(int lev, int shapeAll, int shape2X2, int shape1X3, int blockCount, float speedUpPercent, int useColor , int col1, int col2, int col3, int col4, int col5, int col6, int isClearTime )
		{
			m_Level = lev;
			m_PerShapeAll = shapeAll;
			m_PerShape2X2 = shape2X2;
			m_PerShape1X3 = shape1X3;
			m_NextLevelBlockCount = blockCount;
			m_SpeedUpPercent = speedUpPercent;
			m_UseColorCnt = useColor;
          
			m_listPerColor = new List<int>();
			m_listPerColor.Add( col1 );
			m_listPerColor.Add( col2 );
			m_listPerColor.Add( col3 );
			m_listPerColor.Add( col4 );
			m_listPerColor.Add( col5 );
			m_listPerColor.Add( col6 );
			m_IsClearTime = isClearTime;
		}
	}


	/// <summary>
	/// Keyed by m_Level. Dictionary.Add throws on a repeated level, so Init must not run twice on
	/// the same table or be fed duplicate levels.
	/// </summary>
	Dictionary< int, Element > m_DicData;

	/// <summary>
	/// The four colors of the next block, filled by Awake and refreshed by each successful
	/// GetReservedBlock call.
	/// </summary>
	public int[] m_ReseredBlock;


	/// <summary>
	/// Set in Awake, so it stays null until this component has awoken, and the last instance to
	/// wake replaces any earlier one.
	/// </summary>
	public static CInBlockDownTable m_Instance = null;
	public static CInBlockDownTable Instance
	{
		get
		{
			return m_Instance;
		}
	}
	
	void Awake()
	{
		m_Instance = this;

		m_ReseredBlock = new int[ 4 ];
		m_DicData = new Dictionary< int, Element >();
		// Init must fill the table before the call below. GetBlockIndex returns false for an
		// unknown level, which would leave the reserved block as zeros.
		Init();

		GetBlockIndex(1, m_ReseredBlock );
	}

	public void Init()
	{
		if( CFileManger.Instance != null )
		{
			for(int i=0; i<CFileManger.Instance.listInfinityDownInfo.Count; i++)
			{
				Element Elem;
				Elem = new Element( 
				            		CFileManger.Instance.listInfinityDownInfo[i].m_nDownLevel,
				            		CFileManger.Instance.listInfinityDownInfo[i].m_nDownShapeAll,
				            		CFileManger.Instance.listInfinityDownInfo[i].m_nDownShape2X2,
				            		CFileManger.Instance.listInfinityDownInfo[i].m_nDownShape1X3,
				            		CFileManger.Instance.listInfinityDownInfo[i].m_nDownBlockCount,
				            		CFileManger.Instance.listInfinityDownInfo[i].m_fDownSpeedUpPercent,
				                    CFileManger.Instance.listInfinityDownInfo[i].m_nDownUseColor,
				            		CFileManger.Instance.listInfinityDownInfo[i].m_nDownColor1,
				            		CFileManger.Instance.listInfinityDownInfo[i].m_nDownColor2,
				            		CFileManger.Instance.listInfinityDownInfo[i].m_nDownColor3,
				            		CFileManger.Instance.listInfinityDownInfo[i].m_nDownColor4,
				            		CFileManger.Instance.listInfinityDownInfo[i].m_nDownColor5,
				            		CFileManger.Instance.listInfinityDownInfo[i].m_nDownColor6,
				            		CFileManger.Instance.listInfinityDownInfo[i].m_nDownClearStage
				            		);

				m_DicData.Add( Elem.m_Level, Elem );
			}

		}
		else
		{
			Element Tmp;

			// In the fallback rows for levels 1 to 20, the 1x3 weight rises as the 2x2 weight
			// falls. The color count grows to 5 at level 6 and to 6 at level 11, and levels 3, 6,
			// 9, 12 and 15 set the clear flag.
			Tmp = new Element(1 ,	0,	100,0,40 , 2.0f,	4, 25,25,25,25, 0,0, 0 );
			m_DicData.Add(Tmp.m_Level, Tmp);
			Tmp = new Element(2,	0,	100,0,40 , 2.0f,	4, 25,25,25,25, 0,0, 0 );
			m_DicData.Add(Tmp.m_Level, Tmp);
			Tmp = new Element(3,	0,	100,0,40 , 2.0f,	4, 25,25,25,25, 0,0, 1 );
			m_DicData.Add(Tmp.m_Level, Tmp);

			Tmp = new Element(4,	0,	90, 10,40 , 2.0f,	4, 25,25,25,25, 0,0, 0 );
			m_DicData.Add(Tmp.m_Level, Tmp);
			Tmp = new Element(5,	0,	90, 10,40 , 2.0f,	4, 25,25,25,25, 0,0, 0 );
			m_DicData.Add(Tmp.m_Level, Tmp);
			Tmp = new Element(6,	0,	90, 10,50 , 2.0f,	5, 25,25,25,25,25,0, 1 );
			m_DicData.Add(Tmp.m_Level, Tmp);
			
			Tmp = new Element(7,	0,	80, 20,50 , 2.0f,	5, 25,25,25,25,25,0, 0 );
			m_DicData.Add(Tmp.m_Level, Tmp);
			Tmp = new Element(8,	0,	80, 20,50 , 2.0f,	5, 25,25,25,25,25,0, 0 );
			m_DicData.Add(Tmp.m_Level, Tmp);
			Tmp = new Element(9,	0,	80, 20,50 , 2.0f,	5, 25,25,25,25,25,0, 1 );
			m_DicData.Add(Tmp.m_Level, Tmp);
			
			Tmp = new Element(10,	0,	70, 30,50 , 2.0f,	5, 25,25,25,25,25,0, 0 );
			m_DicData.Add(Tmp.m_Level, Tmp);
			Tmp = new Element(11,	0,	70, 30,60 , 2.0f,	6, 25,25,25,25,25,25, 0 );
			m_DicData.Add(Tmp.m_Level, Tmp);
			Tmp = new Element(12,	0,	70, 30,60 , 2.0f,	6, 25,25,25,25,25,25, 1 );
			m_DicData.Add(Tmp.m_Level, Tmp);

			
			Tmp = new Element(13,	0,	60, 40,60 , 2.0f,	6, 25,25,25,25,25,25, 0 );
			m_DicData.Add(Tmp.m_Level, Tmp);
			Tmp = new Element(14,	0,	60, 40,60 , 2.0f,	6, 25,25,25,25,25,25, 0 );
			m_DicData.Add(Tmp.m_Level, Tmp);
			Tmp = new Element(15,	0,	50, 50,70 , 2.0f,	6, 25,25,25,25,25,25, 1 );
			m_DicData.Add(Tmp.m_Level, Tmp);

			Tmp = new Element(16,	0,	40, 60,70 , 2.0f,	6, 25,25,25,25,25,25, 0 );
			m_DicData.Add(Tmp.m_Level, Tmp);
			Tmp = new Element(17,	0,	30, 70,80 , 2.0f,	6, 25,25,25,25,25,25, 0 );
			m_DicData.Add(Tmp.m_Level, Tmp);
			
			Tmp = new Element(18,	0,	20, 80,80 , 2.0f,	6, 25,25,25,25,25,25, 0 );
			m_DicData.Add(Tmp.m_Level, Tmp);
			Tmp = new Element(19,	0,	10, 90,90 , 2.0f,	6, 25,25,25,25,25,25, 0 );
			m_DicData.Add(Tmp.m_Level, Tmp);
			Tmp = new Element(20,	0,	0, 100,100 , 2.0f,	6, 25,25,25,25,25,25, 0 );
			m_DicData.Add(Tmp.m_Level, Tmp);

		}
	}


	public Element GetElement( int lev )
	{
		// An unknown level yields null rather than throwing, and both block methods turn that into
		// a false result.
		if( m_DicData.ContainsKey( lev ) == false )
			return null;

		return m_DicData[ lev ];
	}		
	
	public int GetElemetCount()
	{
		return m_DicData.Count;
	}

	/// <summary>
	/// Get the reserved block.
	/// </summary>
	/// <returns><c>true</c>, if reserved block was gotten, <c>false</c> otherwise.</returns>
	/// <param name="lev">Lev.</param>
	/// <param name="in_out">In out.</param>
	public bool GetReservedBlock( int lev, int[] in_out)
	{	
		// get data.
		Element Elem = GetElement( lev );
		if( Elem == null )
			return false;
		
		// in_out must hold at least four entries. The caller gets the block prepared earlier, and
		// the next one is drawn with this level's settings.
		for( int i=0; i<4; i++ )
		{
			in_out[ i ] = m_ReseredBlock[ i ];
		}
		
		GetBlockIndex( lev, m_ReseredBlock );

		return true;
	}


	/// <summary>
	/// Gets the block index.
	/// </summary>
	/// <returns><c>true</c>, if block index was gotten, <c>false</c> otherwise.</returns>
	/// <param name="lev">Lev.</param>
	/// <param name="in_out">In out.</param>
	public bool GetBlockIndex( int lev, int[] in_out)
	{
		// get data.
		Element Elem = GetElement( lev );
		if( Elem == null )
			return false;


		// For example, fallback level 4 passes shape weights {0,90,10} here and gives color
		// weights {25,25,25,25} below.
		int ShapeType = GetBlockShape( Elem.m_PerShapeAll, Elem.m_PerShape2X2, Elem.m_PerShape1X3 );

		int Selector = 0;
		// Ratio is a local copy, so zeroing an entry below leaves the element's own weights
		// untouched.
		int[] Ratio = new int[ Elem.m_UseColorCnt ];
		for( int i=0; i<Elem.m_UseColorCnt; i++ )
		{
			Ratio[i] = Elem.m_listPerColor[i];
		}

		if( ShapeType == 0 )		// 모두 같은 색갈 블럭.
		{
			Selector = MyProbSelector.Instance.SelectorRelative(Ratio);
			// Pattern 0 writes one color to every slot of in_out, whatever its length.
			for( int i= 0; i< in_out.Length; i++ )
			{
				in_out[i] = Selector;
			}
		}
		else if( ShapeType == 1 )	// 같은 색갈 2개의 블럭 2개씩.
		{
			int Block1 = MyProbSelector.Instance.SelectorRelative(Ratio);
			// The second draw is taken with Block1's weight set to zero.
			Ratio[ Block1 ] = 0;
			int Block2 = MyProbSelector.Instance.SelectorRelative(Ratio);
			
			// Slots 0 and 3 share one color, and slots 1 and 2 share the other.
			in_out[ 0 ] = Block1;
			in_out[ 3 ] = Block1;
			in_out[ 1 ] = Block2;
			in_out[ 2 ] = Block2;
		}
		else if( ShapeType == 2 )	// 1개만 다른 색갈 블럭.
		{
			int Block1 = MyProbSelector.Instance.SelectorRelative(Ratio);
			Ratio[ Block1 ] = 0;
			int Block2 = MyProbSelector.Instance.SelectorRelative(Ratio);

			for( int i= 0; i< in_out.Length; i++ )
			{
				in_out[i] = Block1;
			}
			// Only slot 1 differs. If the draws give Block1 = 2 and Block2 = 0, in_out becomes
			// {2,0,2,2}.
			in_out[ 1 ] = Block2;
		}
		else
		{
			// Any other shape value leaves in_out unchanged.
			return false;
		}
		
		return true;
	}

	public int GetBlockShape( int shapeAll, int shape2X2, int shape1X3 )
	{
		// The weights are ordered all-same, 2x2, 1x3, matching ShapeType cases 0, 1 and 2 in
		// GetBlockIndex.
		int[] Ratio = new int[ 3 ];
		Ratio[ 0 ] = shapeAll;
		Ratio[ 1 ] = shape2X2;
		Ratio[ 2 ] = shape1X3;
		return MyProbSelector.Instance.SelectorRelative(Ratio);
	}

}
