/*
 * Shows the selected item's name, price and status. setLayout keeps the item so that
 * updateMainLayout can redraw it after a change. The upgrade button opens GunShopMain's weapon
 * page for the item handler's current tab and item.
 */
using UnityEngine;

[System.Serializable]
public class GunShopMainInfo : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel priceLabel;
	public UILabel statusLabel;
	public GunShopMain gunShopMain;
	public GunShopItemHandler itemHandler;
	private GunShopItem currentItem;

	public void setLayout(GunShopItem item)
	{
		currentItem = item;
		string[] data = LevelData.ItemFullData[item.getItemType()][item.getEquitmentID()];
		nameLabel.text = data[LevelData.ITEM_ORDER_NAME];
		priceLabel.text = data[LevelData.ITEM_ORDER_COST];
		// The status is looked up by store index and printed by name; 2 shows Bought.
		statusLabel.text = ((ItemStatus)ConstInstance.StoreItemData[item.getItemType()][item.getItemIndex()][1]).ToString();
	}

	public void updateMainLayout()
	{
		setLayout(currentItem);
	}

	// callback event
	public void OnButtonUpgrade(GameObject gameObject)
	{
		gunShopMain.openWeaponPage(itemHandler.getTabIndex(), itemHandler.getItemIndex(), itemHandler.getEquitmentID());
	}
}
