using UnityEngine;

/// <summary>
/// 빌드 전체에서 쓰는 고정 주소.
/// CDN_url_btel is the CDN config file CDataManager reads first (urlPathCDN). The host is a
/// placeholder (the first commit does not name it); a run on this machine reaches the path only
/// through the engine's local web setting.
/// </summary>
public class Global_Define
{
	public const string CDN_url_btel = "http://cdn.localhost/bear/cdn_info.json";
}
