/// <summary>
/// 게임 로그 종류 (NMLog.SendGameLog).
/// </summary>
public enum EnumGameLogType
{
	GAME_START = 1,
	GAME_FINISH = 2,
}
