/// <summary>
/// 시작 팝업 순서 목록(m_ListLoopPopup)에 들어가는 팝업 번호.
/// </summary>
public enum POPUP_TYPE
{
	DAILY = 0,
	MAIN_EVENT = 1,
	ACHIEVEMENT = 2,
	HALL_OF_FAME = 3,
	INVITE = 4,
	ADD_BUDDY = 5,
}
