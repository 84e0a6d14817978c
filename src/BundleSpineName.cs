/// <summary>
/// 번들 안의 스파인 데이터 이름.
/// </summary>
public static class BundleSpineName
{
	// 게임 안 곰 (스킨 번호별)
	public static string GetInGameBear(int nSkinType)
	{
		return "SkeletonData_bear" + nSkinType;
	}

	// 맵의 보스
	public static string GetOutGameBoss(int nBossIndex)
	{
		return "SkeletonData_boss" + nBossIndex;
	}
}
