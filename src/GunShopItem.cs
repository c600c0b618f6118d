using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// The shop item prefab's script. NGUI's click calls OnClick(), which hands the item to the
/// message target's OnClickItem.
/// </summary>
[System.Serializable]
public class GunShopItem : MonoBehaviour
{
	public UISprite itemSprite;
	public UILabel moneyLabel;
	public UISprite lockSprite;
	private UISprite itemFocus;
	private UIDraggableCamera viewCamera;
	private GameObject buttonMessageTarget;
	private int itemType;
	private int itemIndex;
	private int gunShopIndex;
	private ItemStatus itemStatus;

	public GunShopItem()
	{
		// Only the gun shop sets a status, so the try shop's items stay open.
		itemStatus = ItemStatus.OnSale;
	}

	public void setFocus(UISprite focus) { itemFocus = focus; }
	public void setViewCamera(UIDraggableCamera camera) { viewCamera = camera; }
	public void setButtonMessageTarget(GameObject target) { buttonMessageTarget = target; }
	public void setItemType(int type) { itemType = type; }
	public int getItemType() { return itemType; }
	public void setItemIndex(int index) { itemIndex = index; }
	public int getItemIndex() { return itemIndex; }
	public void setGunShopIndex(int index) { gunShopIndex = index; }
	public int getGunShopIndex() { return gunShopIndex; }
	public bool isLocked() { return itemStatus == ItemStatus.Locked; }

	public int getEquitmentID()
	{
		return ConstInstance.StoreItemData[itemType][itemIndex][0];
	}

	string[] getItemData()
	{
		return LevelData.ItemFullData[itemType][getEquitmentID()];
	}

	public void setItemSprite(UIAtlas atlas)
	{
		itemSprite.atlas = atlas;
		itemSprite.spriteName = getItemData()[LevelData.ITEM_ORDER_RES];
	}

	public void setItemStatus(ItemStatus status)
	{
		itemStatus = status;
		lockSprite.gameObject.SetActive(status == ItemStatus.Locked);
	}

	// Shows the price, in red when the player can't pay it; a bought item shows none.
	public void setMoney()
	{
		int cost = UnityBuiltins.parseInt(getItemData()[LevelData.ITEM_ORDER_COST]);
		moneyLabel.text = itemStatus == ItemStatus.Bought ? "" : (cost > ConstInstance.playerInfo.money ? "[ff0000]" : "") + cost;
	}

	public void setItemName()
	{
		moneyLabel.text = getItemData()[LevelData.ITEM_ORDER_NAME];
	}

	public void OnClick()
	{
		OnClick(true);
		buttonMessageTarget.SendMessage("OnClickItem", gameObject);
	}

	// The focus moves onto the item unless it is locked.
	public void OnClick(bool playSound)
	{
		if (isLocked())
		{
			return;
		}
		itemFocus.transform.parent = transform;
		itemFocus.transform.localPosition = Vector3.zero;
		if (playSound)
		{
			ConstInstance.PlaySound(0);
		}
	}
}
