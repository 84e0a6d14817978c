/// <summary>
/// 도르래(sheave)를 쓰는 새 스테이지 종류 (m_nNewStageType 값).
/// </summary>
public enum emGameMode
{
	scrollMap	= 1,
	twoTabMap	= 3,
};
