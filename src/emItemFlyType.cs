/// <summary>
/// 날아가는 아이템 종류. 값은 미션 남은 개수 배열의 자리로도 쓰인다 (보스를 잡는 공 = emMissonType_Ball_Destory - 1).
/// </summary>
public enum emItemFlyType
{
	emItemFlyType_BossKillBall	= 9,
};
