/// <summary>
/// 언어 번호, emLocationInfo 와 같은 값 (KO = 2). Indexes listAssetBundle.
/// </summary>
public enum emLanguage
{
	emLanguage_en = 0,
	emLanguage_kr = 2,
}
