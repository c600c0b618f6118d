/*
 * Builds and drives the shop screen's scrolling item lists, one list per item type (tab). Start
 * creates each tab's item objects from ConstInstance.StoreItemData, sorts them by a name that
 * encodes cost, and lays them out in a row item_width apart, so every item carries both a store
 * index and a display slot. It then picks a remembered item per tab and shows the active tab. Tab
 * and item clicks arrive as button messages and go through setTabItemView and OnClickItem, which
 * share currentTabIndex, currentItemIndex and the gunShopItem field; setAllItems must run before
 * any index lookup, since the lookups read itemsGroup.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class GunShopItemHandler : MonoBehaviour
{
	public UIAtlas[] itemAtlas;
	public GameObject[] itemsGroupRoot;
	public GameObject gunShopItemPrefab;
	public UISprite itemFocus;
	public UIDraggableCamera viewCamera;
	public TabHandler tabHandler;
	public GunShopMainInfo gunshopMainInfo;
	public GunShopSubInfo gunshopSubInfo;
	public UIButton arrowLeft;
	public UIButton arrowRight;
	/// <summary>
	/// One Array per tab holding that tab's item GameObjects, in display order once createItems has
	/// sorted them.
	/// </summary>
	private Array itemsGroup;
	/// <summary>
	/// Selected store index per tab, not the display slot; it survives tab switches.
	/// </summary>
	private int[] currentItemIndex;
	/// <summary>
	/// Item most recently created or selected; setItemProperty without reset and setTabItemView act
	/// on it.
	/// </summary>
	private GunShopItem gunShopItem;
	private int currentTabIndex;
	public float item_width;
	private float ngui_item_width;
	private float NGUI_ScaleX;
	private float viewCameraBasePos;
	/// <summary>
	/// Saved camera x per tab, restored when that tab is shown again.
	/// </summary>
	private float[] viewCameraPos;
	private int item_column;
	public CharacterControl characterCtlScript;
	public bool isGunShop;
	private int itemTypeCount;
	/// <summary>
	/// True when the last unlocked click hit the item that was already selected.
	/// </summary>
	private bool checkDoubleClick;
	/// <summary>
	/// Stays false until Start ends, so the selection replayed by the first setTabItemView passes
	/// false to OnClick.
	/// </summary>
	private bool isCanPlaySound;

	public GunShopItemHandler()
	{
		// -1 means no tab is shown yet, so the first setTabItemView treats any tab as a change and
		// saves no camera position.
		currentTabIndex = -1;
		item_width = 160f;
		isGunShop = true;
	}

	public void Start()
	{
		itemTypeCount = itemAtlas.Length;
		itemsGroup = new Array(itemTypeCount);
		currentItemIndex = new int[itemTypeCount];
		viewCameraPos = new float[itemTypeCount];
		viewCameraBasePos = viewCamera.transform.localPosition.x;
		int index = 0;
		for (int i = 0; i < itemTypeCount; i++)
		{
			// The active tab opened from training uses its try index; otherwise shop mode starts
			// on the equipped item and the other mode on the try index.
			if (i == tabHandler.getTabIndex() && ConstInstance.openTrainingfromStore)
			{
				currentItemIndex[i] = ConstInstance.GunShopTryItemIndex[i];
			}
			else if (isGunShop)
			{
				currentItemIndex[i] = ConstInstance.playerInfo.EquipmentIndex[i];
			}
			else
			{
				currentItemIndex[i] = ConstInstance.GunShopTryItemIndex[i];
			}
		}
		// Items must exist before the index lookups below and before setTabItemView.
		setAllItems();
		NGUI_ScaleX = Paladin.Util.ScreenParameter.getRealScaleY();
		ngui_item_width = item_width * NGUI_ScaleX;
		// Example: a 1280-pixel-wide screen with scale 1.0 gives 160-pixel items and 8 columns.
		item_column = Mathf.FloorToInt(Screen.width / ngui_item_width);
		if (Debug.isDebugBuild)
		{
			Debug.Log("Screen=(" + Screen.width + "," + Screen.height + ")");
			 
			Debug.Log("NGUI_ScaleX=" + NGUI_ScaleX + ",ngui_item_width=" + ngui_item_width);

			Debug.Log("item_column=" + item_column);
		}
		for (int i = 0; i < itemTypeCount; i++)
		{
			index = findGunShopIndexbyStoreIndex(i, currentItemIndex[i]
			    );
			// A tab whose selected slot lies past the first page starts scrolled to that slot;
			// with 8 columns, slot 10 gives base + 1600, while slots 0 to 7 keep the base.
			viewCameraPos[i] = (viewCameraBasePos + ((index >= item_column) ? index * item_width : 0));
		}
		setTabItemView();
		isCanPlaySound = true;
	}

	public void setAllItems()
	{
		for (int i = 0; i < itemTypeCount; i++)
		{
			createItems(i);
		}
	}

	public void createItems(int tabIndex)
	{
		// Column 0 of each store row is the item id used in LevelData.ItemFullData, and column 1
		// is its status.
		int count = ConstInstance.StoreItemData[tabIndex].Length;
		itemsGroup[tabIndex] = new Array(count);
		GameObject gameObject = null;
		for (int i = 0; i < count; i++)
		{
			gameObject = UnityEngine.Object.Instantiate(gunShopItemPrefab) as GameObject;
			gameObject.SetActive(true);
			int cost = UnityBuiltins.parseInt(LevelData.ItemFullData[tabIndex][ConstInstance.StoreItemData[tabIndex][i][0]]
				[LevelData.ITEM_ORDER_COST]);
			// Cost is zero-padded to seven digits so the name sort below orders items by cost;
			// cost 1500, tab 2 and item 3 give 0001500_Item_2_03.
			gameObject.name = string.Format(
									"{0:0000000}", cost) + "_Item_" + tabIndex + "_" + string.Format(
							"{0:00}", i);
			gameObject.transform.parent = itemsGroupRoot[tabIndex].transform;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = Vector3.one;
			gunShopItem = ((gameObject.GetComponent(typeof(GunShopItem)) as GunShopItem
				));
			gunShopItem.setFocus(itemFocus);
			gunShopItem.setViewCamera(viewCamera);
			gunShopItem.setButtonMessageTarget(this.gameObject);
			gunShopItem.setItemType(tabIndex);
			gunShopItem.setItemIndex(i);
			// Uses the gunShopItem field set just above, because this overload passes
			// resetItemObject false.
			setItemProperty(tabIndex, i);
			(itemsGroup[tabIndex] as Array)[i] = gameObject;
		}
		(itemsGroup[tabIndex] as Array).Sort((o1, o2) => GunShopItemHandler.SortByName(o1 as GameObject, o2 as GameObject));
		// After sorting, position i is the display slot: x = i * item_width, recorded on the item
		// with setGunShopIndex.
		for (int i = 0; i < count; i++)
		{
			gameObject = (GameObject)(itemsGroup[tabIndex] as Array)[i];
			float delta_position = i * item_width;
			Vector3 position_temp = gameObject.transform.localPosition;
			position_temp.x = delta_position;
			gameObject.transform.localPosition = position_temp;
			gunShopItem = (gameObject.GetComponent(typeof(GunShopItem)) as GunShopItem);
			gunShopItem.setGunShopIndex(i);
		}
	}

	/// <summary>
	/// Compares whole names, so items of equal cost fall back to their zero-padded store index
	/// suffix.
	/// </summary>
	public static int SortByName(GameObject o1, GameObject o2)
	{
		return o1.name.CompareTo(o2.name);
	}

	public void setItemProperty(int tabIndex, int itemIndex)
	{
		setItemProperty(tabIndex, itemIndex, false);
	}

	public void setItemProperty(int tabIndex, int itemIndex, bool resetItemObject)
	{
		int gunShopIndex;
		// With reset, the item object is found through its display slot; otherwise the gunShopItem
		// field must already point at it.
		if (resetItemObject)
		{
			gunShopIndex = findGunShopIndexbyStoreIndex(tabIndex, itemIndex);
			gunShopItem = (((itemsGroup[tabIndex] as Array)[gunShopIndex] as GameObject).GetComponent(typeof(GunShopItem)) as
				GunShopItem
			);
		}
		gunShopItem.setItemSprite(itemAtlas[tabIndex]);
		// Shop mode shows status and price; the other mode shows only the name.
		if (isGunShop)
		{
			gunShopItem.setItemStatus((ItemStatus)ConstInstance.StoreItemData[tabIndex][itemIndex][1]);
			gunShopItem.setMoney();
		}
		else
		{
			gunShopItem.setItemName();
		}
	}

	/// <summary>
	/// Refreshes the price display on every item of every tab, walking itemsGroup slot by slot.
	/// </summary>
	public void updateMoneyStatus()
	{
		int count = 0;
		GameObject gameObject = null;
		GunShopItem gunShopItem;
		for (int i = 0; i < itemTypeCount; i++)
		{
			count = ConstInstance.StoreItemData[i].Length;
			for (int j = 0; j < count; j++)
			{
				gameObject = (itemsGroup[i] as Array)[j] as GameObject;
				gunShopItem = ((gameObject.GetComponent(typeof(GunShopItem)) as GunShopItem
					));
				gunShopItem.setMoney();
			}
		}
	}

	public void setTabItemView()
	{
		// Does nothing when the tab is unchanged.
		if (currentTabIndex != tabHandler.getTabIndex())
		{
			if (currentTabIndex != -1)
			{
				// Keeps the outgoing tab's scroll position so returning to it restores the view.
				viewCameraPos[currentTabIndex] = viewCamera.transform.localPosition.x;
			}
			currentTabIndex = tabHandler.getTabIndex();
			int i;
			for (i = 0; i < itemsGroupRoot.Length; i++)
			{
				itemsGroupRoot[i].SetActive(i == currentTabIndex);
			}
			int gunShopIndex = findGunShopIndexbyStoreIndex(currentTabIndex, currentItemIndex[currentTabIndex]);
			// Replays a click on the tab's remembered item so selection and info follow the tab;
			// the OnClick call then uses the gunShopItem field that OnClickItem sets.
			OnClickItem((itemsGroup[currentTabIndex] as Array)[gunShopIndex] as GameObject);
			gunShopItem.OnClick(isCanPlaySound);
			Vector3 position_temp = viewCamera.transform.localPosition;
			position_temp.x = viewCameraPos[currentTabIndex];
			viewCamera.transform.localPosition = position_temp;
			viewCamera.Press(true);
			if (arrowLeft && arrowRight)
			{
				// Arrows matter only when the tab holds more items than fit on screen.
				bool isShow = ((itemsGroup[currentTabIndex] as Array).length > item_column);
				TabArrowHandler.instance.showArrow(isShow);
				if (isShow)
				{
					if (Debug.isDebugBuild)
					{
						Debug.Log("currentItemIndex=" + currentItemIndex[currentTabIndex]
						    );
					}
					if (Debug.isDebugBuild)
					{
						Debug.Log("length=" + (itemsGroup[currentTabIndex] as Array
						).length);
					}
					if (Debug.isDebugBuild)
					{
						Debug.Log("item_column=" + item_column);
					}
					// Arrows compare the display slot with the page width, since the items are laid
					// out in display order; the left one shows once the camera has moved off its base.
					arrowRight.gameObject.SetActive(gunShopIndex < ((itemsGroup[currentTabIndex] as
								Array).length - item_column));
					arrowLeft.gameObject.SetActive(gunShopIndex >= item_column);
				}
			}
		}
	}

	public void OnClickTab(GameObject gameObject)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("GunShopItemHandler OnClickTab");
		}
		setTabItemView();
	}

	public void OnClickItem(GameObject gameObject)
	{
		GunShopItem gunShopItem = ((gameObject.GetComponent(typeof(GunShopItem)) as GunShopItem
			));
		if (Debug.isDebugBuild)
		{
			Debug.Log("GunShopItemHandler OnClickItem - getItemType():" + gunShopItem.getItemType() + " ,getEquitmentID():" + gunShopItem.getEquitmentID());
		}
		// Locked items only clear the double-click flag; selection and info stay as they were.
		if (gunShopItem.isLocked())
		{
			checkDoubleClick = false;
			if (Debug.isDebugBuild)
			{
				Debug.Log("GunShopItemHandler OnClickItem - Item Locked!");
			}
		}
		else
		{
			this.gunShopItem = gunShopItem;
			// Compared before the update, so a second click on the same item reads as a double
			// click.
			checkDoubleClick = (gunShopItem.getItemIndex() == currentItemIndex[currentTabIndex]);
			currentItemIndex[currentTabIndex] = gunShopItem.getItemIndex();
			if (gunshopMainInfo)
			{
				gunshopMainInfo.setLayout(gunShopItem);
			}
			if (isGunShop && characterCtlScript)
			{
				// Type 3 items are characters: their data row builds a new model from a name and
				// two parsed numbers, while other types swap the weapon and animator.
				if (gunShopItem.getItemType() == 3)
				{
					string[] character_s = LevelData.getCharacterData(ConstInstance.StoreItemData[3][gunShopItem.getItemIndex()][
						0]);
					characterCtlScript.createCharacterModel(character_s[0], UnityBuiltins.parseInt(character_s[1]), UnityBuiltins.parseInt(character_s[
								2]));
				}
				else
				{
					characterCtlScript.setAnimatorControllerAndWeapon(gunShopItem.getItemType(), gunShopItem.getEquitmentID(), gunShopItem.getItemIndex());
				}
			}
			// A remind value of 1 moves to 2 when the item is selected; other values are left as
			// they are.
			if (ConstInstance.GunRemindData[gunShopItem.getItemType()][gunShopItem.getItemIndex()] == 1)
			{
				ConstInstance.GunRemindData[gunShopItem.getItemType()][gunShopItem.getItemIndex()] = 2;
			}
		}
	}

	public bool isDoubleClick()
	{
		return checkDoubleClick;
	}

	public int getTabIndex()
	{
		return currentTabIndex;
	}

	public int getItemIndex()
	{
		return currentItemIndex[currentTabIndex];
	}

	/// <summary>
	/// Returns the live array, so writes by callers change the handler's selections.
	/// </summary>
	public int[] getCurrentItemIndex()
	{
		return currentItemIndex;
	}

	public int getEquitmentID()
	{
		return gunShopItem.getEquitmentID();
	}

	/// <summary>
	/// Linear scan of the tab for the item with that store index, giving its display slot; no match
	/// returns 0, the first slot.
	/// </summary>
	public int findGunShopIndexbyStoreIndex(int tabIndex, int storeIndex)
	{
		int count = ConstInstance.StoreItemData[tabIndex].Length;
		GunShopItem gunShopItem = null;
		for (int i = 0; i < count; i++)
		{
			gunShopItem = (((itemsGroup[tabIndex] as Array)[i] as GameObject).GetComponent(typeof(GunShopItem)) as
				GunShopItem
			);
			if (storeIndex == gunShopItem.getItemIndex())
			{
				return gunShopItem.getGunShopIndex();
			}
		}
		return 0;
	}
}
