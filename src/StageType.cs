/// <summary>
/// 스테이지 종류 (int): MyGameInfo.nPlayMode and mcd_playInfo.m_nNewStageType hold these.
/// </summary>
public static class StageType
{
	public const int Normal = 0;
	public const int emStageType_Event = 1;
}
