/// <summary>
/// 메일로 받는 아이템 종류 (mcd_Mail.iItem_Type).
/// </summary>
public enum emMailItemType
{
	/// <summary>
	/// These numbers are the values of mcd_Mail.iItem_Type, so changing a member's number would
	/// make a mail's item read as another kind.
	/// </summary>
	emMailItemType_Heart = 0,
	emMailItemType_PossibleRuby = 1,
	emMailItemType_PossibleGold = 2,
	emMailItemType_ItemBlock = 3,
	emMailItemType_ItemSunder = 4,
	emMailItemType_Brush = 5,
	emMailItemType_ItemTime = 6,
	emMailItemType_EpisodeTicket = 7,
	emMailItemType_CanvasHeart = 8,
	emMailItemType_FriendTicket = 9,
	emMailItemType_NicknameTicket = 10,
	emMailItemType_EpisodeChance = 11,
	emMailItemType_RequestHeart = 12,
	emMailItemType_Undo = 13,
	emMailItemType_Hold = 14,
}
