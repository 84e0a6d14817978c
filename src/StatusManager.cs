/// <summary>
/// SDK 로그인 상태: the ids and token the SDK session reports after sign-in, and the last SDK
/// result. Filled by the login classes, read wherever the player's ids are needed.
/// </summary>
public class StatusManager
{
	private static StatusManager _instance;
	public static StatusManager Instance
	{
		get
		{
			if (_instance == null)
				_instance = new StatusManager();
			return _instance;
		}
	}

	public string SDKVersion = string.Empty;
	public string PlayerID = string.Empty;
	public string GameToken = string.Empty;
	public string CountryCode = string.Empty;

	// 채널별 ID
	public string FacebookID = string.Empty;
	public string GooglePlusID = string.Empty;
	public string EMAID = string.Empty;
	public string AppleGameCenterID = string.Empty;
	public string KakaoID = string.Empty;

	// 마지막 SDK 응답
	public NMResult LastResult;
}
