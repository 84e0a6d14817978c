/*
 * Terms list row that passes its bound data straight to the base class.
 */
using UnityEngine;

// 약관 뿌리는 리스트 아이템.
public class CTermsListItem : EnhancedUI.ListItemBase  {
    public CTermsListItem() {
	}

    public override void SetData(System.Object objectData) {
		base.SetData(objectData);
	}
}
