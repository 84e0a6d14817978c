/// <summary>
/// 언어 번호. Same numbers as emLocationInfo (EN = 0 ... TH = 11), compared with m_stSetup.nLanguage.
/// </summary>
public enum ELanguage
{
	K_US = 0,
	K_CN = 1,
	K_KR = 2,
	K_TH = 11,
}
