/// <summary>
/// 스테이지 결과 저장에 쓰는 정의.
/// </summary>
public class CStageManager
{
	/// <summary>
	/// AddListGameResult 의 이벤트 번호. 시작 기록(0)은 로그에 새 구간을 붙이고, 끝 저장(2)은 마지막 구간을 바꾼다.
	/// </summary>
	public enum GameResultData
	{
		EVENT_INDEX_SAVE_FAIL		= 0,
		EVENT_INDEX_SAVE_SUCCESS	= 2,
	};
}
