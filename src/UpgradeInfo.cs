/*
 * Fills the upgrade page's name label, and a line with damage and fire rate, from the weapon's
 * ItemFullData row.
 */
using UnityEngine;

[System.Serializable]
public class UpgradeInfo : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel dataLabel;

	public void SetWenponData(int tabIndex, int itemIndex, int equitmentID)
	{
		string[] data = LevelData.ItemFullData[tabIndex][equitmentID];
		nameLabel.text = data[LevelData.ITEM_ORDER_NAME];
		dataLabel.text = "Damage " + data[LevelData.ITEM_ORDER_POWER] + "  Fire rate " + data[LevelData.ITEM_ORDER_SPEED];
	}
}
