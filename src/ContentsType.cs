/// <summary>
/// 게임 콘텐츠 종류. NORMAL is the stage game, the same number as emGameType.stage (0).
/// </summary>
public enum ContentsType
{
	NORMAL = 0,
	INFINITY = 1,
}
