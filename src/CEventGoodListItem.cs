using UnityEngine;

/// <summary>
/// 상점 이벤트 탭의 상품 한 줄. 눌리면 Popup_KaKaoShop 이 data 로 상세 팝업을 연다.
/// </summary>
public class CEventGoodListItem : EnhancedUI.ListItemBase
{
	public UGUI_CustomText m_UITextPrice;

	public CFileManger.mcd_KakaoEventGood data
	{
		get;
		private set;
	}

	public override void SetData(object objectData)
	{
		base.SetData(objectData);
		data = objectData as CFileManger.mcd_KakaoEventGood;
		if (data == null)
			return;

		if (m_UITextPrice != null)
		{
			CLocalizeManager.LocalizeLabel(data.strItem_Price, m_UITextPrice);
		}
	}
}
