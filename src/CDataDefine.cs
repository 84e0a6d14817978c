/// <summary>
/// 서버 데이터 선택과 결과 코드.
/// </summary>
public class CDataDefine
{
	// 기기 데이터와 서버 데이터 중 어느 쪽을 쓸지
	public enum emDataChocie
	{
		Chocie1 = 1,
		Chocie2 = 2,
	}

	// 서버 응답의 success 값
	public enum emGameResult
	{
		Fail = 0,
		Success = 1,
	}
}
