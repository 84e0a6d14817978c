/// <summary>
/// 스냅샷(사진 모드) 번들 번호. m_nCurrentSnapShotBundleVersion 의 인덱스로 바로 쓴다 (0 은 비워 둔다).
/// </summary>
public enum emSnapShotNum
{
	Potion1_1	= 1,
	Magnet1_1	= 2,
	Helmet1_1	= 3,
};
