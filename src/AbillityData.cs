using System;

/// <summary>
/// 코스튬 능력치 한 줄: localize key of the property name, the format mask for its value, an
/// optional message and the value itself. A zero value means the costume does not have it.
/// </summary>
[Serializable]
public class AbillityData
{
	public string keyname = string.Empty;
	public int mask = 0;
	public string msg = string.Empty;
	public float value = 0f;

	public bool IsAbillity()
	{
		return value != 0f;
	}
}
