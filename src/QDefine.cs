/// <summary>
/// 팝업 텍스트 매니저들이 쓰는 자식 오브젝트 이름과 고정 수치.
/// A label is found as transform.Find(strLabel + number), a button caption as Find(strButtonText).
/// </summary>
public static class QDefine
{
	public const string strLabel = "Label";
	public const string strButtonText = "ButtonText";
	public const string strLabelNonClickText = "LabelNonClickText";

	// OSX 에디터 테스트용: 메일이 없어도 메일 목록 패널을 보여준다.
	public static bool OSXTest = false;

	// 페이스북 연결 선물 하트 수 (a guess: neither the first commit nor a caller gives the value)
	public static int itemFacebook = 5;

	// 오프라인 하트 보너스(%) 단계, 첫 값이 웰컴 팝업 제목의 "15%" 자리에 들어간다.
	// The 30 and 50 are a guess; the 15 follows the popup title.
	public static int[] welcomeOfflineHeart = new int[] { 15, 30, 50 };

	// 웰컴백 골드 아이템 개수 (a guess: neither the first commit nor a caller gives the value)
	public static int welcome_Offline_ItemCountItemGold = 3;
}
