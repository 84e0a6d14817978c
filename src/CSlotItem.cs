/*
 * Fills an item slot's icon and count label, either from an item index lookup or from item data
 * passed in.
 */
using UnityEngine;

public class CSlotItem : MonoBehaviour
{
	[SerializeField]
	private UISprite _sprIcon;

	[SerializeField]
	private UILabel _labelCount;

	private int _nCount;

	public void OnEnter(int index, int count)
	{
		XLSItemData itemData = AccessXLS.AccessItemData.Find(index);
		if (itemData != null)
		{
			_sprIcon.spriteName = itemData.IconName;
			// The icon is 1.4 times the slot size, truncated: 50 by 40 becomes 70 by 56. Unknown
			// indexes leave the slot unchanged.
			_sprIcon.SetDimensions((int)((float)itemData.SlotSizeX * 1.4f), (int)((float)itemData.SlotSizeY * 1.4f));
			_labelCount.text = "x" + count;
		}
	}

	public void OnRenewal(XLSItemData itemData, int count)
	{
		_sprIcon.spriteName = itemData.IconName;
		_sprIcon.SetDimensions(itemData.SlotSizeX, itemData.SlotSizeY);
		_labelCount.text = count.ToString();
	}
}
