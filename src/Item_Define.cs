/// <summary>
/// 서버 아이템 목록의 아이템 번호.
/// </summary>
public class Item_Define
{
	public enum emItemType
	{
		emItem_Block = 0,
		emItem_Hammer = 1,
		emItem_Brush = 2,
		emItem_Magic = 3,
		emItem_Infinity_Magic = 4,
		emItem_Infinity_Ton = 5,
	}
}
