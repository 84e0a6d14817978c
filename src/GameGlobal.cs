/// <summary>
/// 웰컴백 보상과 페이스북 하트 선물 수치.
/// Every value here is a guess: neither the first commit nor a caller gives them.
/// </summary>
public static class GameGlobal
{
	// 페이스북 친구 한 명이 보내 주는 하트 수
	public static int FBLivesAmount = 1;

	// 웰컴백 보상을 받는 최소 레벨과 보상 골드/루비
	public static int welcomeBackLevelLimit = 10;
	public static int welcomeGold = 500;
	public static int welcomeCash = 5;
}
