/*
 * Shared constants for the block board: a grid of 7 by 18 cells, each 0.72 world units, together
 * with fall speeds, match and bomb sizes, combo timing and score values.
 */
using UnityEngine;

public class CInBlockDefines : MonoBehaviour 
{
	public enum emBLOCK_TYPE 
	{
		COLOR_NONE,
		COLOR_BLUE,
		COLOR_VIOLET,
		COLOR_YELLOW,
		COLOR_RED,
		COLOR_GREEN,
		COLOR_ORANGE,
		COLOR_WALL_ALPHA_0,
		COLOR_WALL_ALPHA_255,
	    
		/// <summary>
		/// These reuse the values 0 to 2, so SHAPE_ALL equals COLOR_NONE, SHAPE_2X2 equals
		/// COLOR_BLUE and SHAPE_1X3 equals COLOR_VIOLET.
		/// </summary>
		SHAPE_ALL = 0,
		SHAPE_2X2 = 1,
		SHAPE_1X3 = 2,
	}

	public enum emROTATION
	{
		LEFT,
		RIGHT,
		TOP,
		BOTTOM,
	}
	
	public const string m_TagPlayer = "Player";
	public const string m_strBossTime = "BossTime";
	public const string m_strBonusTime = "BonusTime";
	public const string m_strBossProspectTime = "BossProspectTime";

	public const int m_nMaxBlockGoodSize = 4;		// 연결된 개수.
	public const int m_nMaxBlockDownSize = 4;		// 1x3로 길게 내려오는 블럭 크기
	public const int m_nMaxBlockColorSize = 6;
	
	public const int m_nBlockSizeW = 7;
	public const int m_nBlockSizeH = 18;
	
	public const float m_OffsetX = 0.72f;
	public const float m_OffsetY = 0.72f;

	public const float m_OffsetHalfX = 0.36f;
	public const float m_OffsetHalfY = 0.36f;

	/// <summary>
	/// 0.72 * 7 = 5.04 units wide, and 0.72 * 18 = 12.96 units high.
	/// </summary>
	public const float m_fBlockBoardWidth = m_OffsetX * m_nBlockSizeW;
	public const float m_fBlockBoardHeight = m_OffsetY * m_nBlockSizeH;
	
	public const int   m_nBlockSize = 126;

	public const float m_fStartSpeed = 2.0f;
	/// <summary>
	/// At the 0.016 step that CInBlock uses, one step moves 0.448 units, less than one cell.
	/// </summary>
	public const float m_fMaxSpeed = 28.0f;
	public const float m_fDownBlockDelayTime = 0.5f;

	public const int m_nMaxLevel = 9;
	
	/// <summary>
	/// The same value as m_fBlockBoardHeight.
	/// </summary>
	public const float m_fMaxBoardHeight = m_OffsetY * 18.0f;
	
	public const int m_nMaxBlockBoomSize = 10;
	public const int m_nMaxBlockBoomSizeClearTime = 5;		// 보너스 타임 끝날 때 터치 연타 개수
	public const int m_nMaxBlockBoomSizeGameOver = 10;		// 게임 오버될 때

	public const float m_fComboApplySecond = 3.2f;			// 콤보 연타시 인정 시간.

	public const int m_nBaseBlockPang = 10;
	public const int m_nMultiplyCombo = 1;					// 연타 보정.
	public const int m_nMaxComboCount = 20;					// 콤보 보상 점수 Max치.

	public const int m_nBossClearPoint = 5000;				// 보스 처치 보상
}
