/// <summary>
/// CDN 설정의 언어별 배열에서 각 항목의 위치.
/// </summary>
public enum emJsonValue
{
	emJsonValue_Update = 0,
	emJsonValue_Data_Check = 1,
	emJsonValue_FaceBookPage = 2,
	emJsonValue_ErrorClose = 3,
}
