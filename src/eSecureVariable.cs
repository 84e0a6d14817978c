/// <summary>
/// 보안 변수 번호 (CNmssSvWrapper.ctsvar 의 type).
/// </summary>
public static class eSecureVariable
{
	public const int PT_CloseTotalDelete = 1;
}
