/// <summary>
/// 친구 데이터 응답.
/// </summary>
public class NetData_Postaction
{
	// 친구들의 평균 진행
	public class AvgArrow
	{
		public int level = 1;
	}

	public class ID_Name_UID
	{
		public string id = string.Empty;
		public string name = string.Empty;
		public string uid = string.Empty;
		public AvgArrow avg_arrow = new AvgArrow();
	}
}
