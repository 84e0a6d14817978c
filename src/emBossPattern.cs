/// <summary>
/// 보스 패턴 (numBossStageType 과 같은 값). Hide 와 stun 은 CmBossController, Show 는 CBossController.
/// </summary>
public enum emBossPattern
{
	emBossPattern_None	= 0,
	emBossPattern_Hide	= 1,
	emBossPattern_Show	= 2,
	emBossPattern_stun	= 4,
};
