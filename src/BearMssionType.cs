/// <summary>
/// 미션 남은 개수 배열(npDeleteBlock)의 자리. 자리 번호는 emMissonType 값 - 1 이다.
/// </summary>
public enum BearMssionType
{
	BearMssionType_Brick		= 7,	// emMissonType_Brick_Destory - 1
	BearMssionType_BallDestroy	= 9,	// emMissonType_Ball_Destory - 1
	BearMssionType_stoneCompass	= 10,	// emMissonType_Star_Destory - 1
};
