using System;

/// <summary>
/// 아이템 표 한 행: 아이콘 스프라이트 이름과 슬롯 크기.
/// </summary>
[Serializable]
public class XLSItemData
{
	public int Index;
	public string IconName = string.Empty;
	public int SlotSizeX;
	public int SlotSizeY;
}
