/// <summary>
/// MyInfo.myOS 값 (int).
/// </summary>
public static class eMyOS
{
	public const int WindowPlayer = 0;
	public const int AndroidPlayer = 1;
	public const int iPhonePlayer = 2;
}
