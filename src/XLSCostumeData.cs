using System;

/// <summary>
/// 코스튬 도구 쿨타임 표 한 섹션: the wait time (seconds) of one hold tool.
/// </summary>
[Serializable]
public class XLSCostumeData
{
	public string Key = string.Empty;
	public long WaitTime = 0;

	// 표의 섹션 이름
	public static string Get_HoldToolType(Map_Define.emHoldToolType type)
	{
		return type.ToString();
	}

	public long i_GetWaitTime()
	{
		return WaitTime;
	}
}
