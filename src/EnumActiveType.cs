/// <summary>
/// 게임 로그의 플레이 형태 (NMLog.SendGameLog).
/// </summary>
public enum EnumActiveType
{
	SINGLE = 1,
	MULTI = 2,
}
