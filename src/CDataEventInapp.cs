using UnityEngine;

/// <summary>
/// 인앱 이벤트 한 건: the event code, the goods it sells, its banner image (file name on the CDN
/// and local copy) and the downloaded banner texture.
/// </summary>
public class CDataEventInapp
{
	public int m_nBuyType;
	public string m_strStartTime;
	public string m_strEndTime;
	public string m_strUrl;
	public string m_strFileName;

	// 내려받은 배너
	public Texture2D m_tex2D;

	public CDataEventInapp(int nEventCode, int nBuyType, string strProductID, string strStartTime, string strEndTime, string strUrl, string strFileName, emPayEventType emType)
	{
		m_nBuyType = nBuyType;
		m_strStartTime = strStartTime;
		m_strEndTime = strEndTime;
		m_strUrl = strUrl;
		m_strFileName = strFileName;
	}
}
