/// <summary>
/// m_nNewStageType 값. AI 와 Rail 스테이지는 블럭 미리보기를 쓰고, Dimension 은 3줄 레이아웃을 위에서 터트린다.
/// </summary>
public enum emNexStageType
{
	emNexStageType_AI			= 1,
	emNexStageType_Rail			= 3,
	emNexStageType_Dimension	= 4,
};
