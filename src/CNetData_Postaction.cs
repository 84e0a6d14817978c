/// <summary>
/// 서버 postaction 응답 데이터.
/// </summary>
public class CNetData_Postaction
{
	/// <summary>
	/// 친구 ID/이름과 받은 아이템 수: itemFacebook is the gift count for the Facebook link,
	/// the same default as QDefine.itemFacebook until the server says otherwise.
	/// </summary>
	public class IDNameItemCount
	{
		public string id = string.Empty;
		public string name = string.Empty;
		public long itemFacebook = 5;	// a guess, as QDefine.itemFacebook
	}
}
