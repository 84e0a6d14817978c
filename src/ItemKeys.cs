/// <summary>
/// 결제 정보 JSON 의 키 이름.
/// </summary>
public static class ItemKeys
{
	public const string PRODUCT_ID = "productId";
	public const string AMOUNT = "amount";
	public const string ACCOUNT_SEQ = "accountSeq";
}
