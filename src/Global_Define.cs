using UnityEngine;

/// <summary>
/// 빌드 전체에서 쓰는 고정 주소.
/// CDN_url_btel is the CDN config file CDataManager reads first (urlPathCDN); the host named here is
/// the one the shipped build asked, and a run on this machine reaches it only through the engine's
/// local web setting.
/// </summary>
public class Global_Define
{
	public const string CDN_url_btel = "http://cdn.localhost/bear/cdn_info.json";
}
