/// <summary>
/// mcd_playInfo.numBossStageType 값. 1과 4는 CmBossController, 2는 CBossController 가 맡는다.
/// </summary>
public enum EmBossType
{
	Normal				= 0,	// 보스 없음
	emButton			= 1,
	CitoAnimalMission	= 2,
	emAnimalButton		= 4,
};
