/// <summary>
/// numBossStageType 의 보스 스테이지 종류. godCastle 과 egypt 는 mBossTargetPos 로 데미지가 날아간다.
/// </summary>
public enum emBossStageType
{
	none		= 0,
	godCastle	= 1,
	egypt		= 4,
};
