[System.Serializable]
public class LevelData
{
	public const int ITEM_ORDER_NAME = 0;
	public const int ITEM_ORDER_COST = 1;
	// The item's icon in its tab's atlas, and the model or weapon it shows.
	public const int ITEM_ORDER_RES = 2;
	// A weapon's damage and fire rate; a character's life and move speed.
	public const int ITEM_ORDER_POWER = 3;
	public const int ITEM_ORDER_SPEED = 4;

	// ItemFullData[tab][equipmentID]; tab 3 holds the characters.
	public static string[][][] ItemFullData = new string[][][]
	{
		new string[][]
		{
			new string[] { "M4A1", "0", "m4a1", "30", "8" },
			new string[] { "AK47", "1200", "ak47", "36", "7" },
			new string[] { "MP5", "600", "mp5", "22", "12" },
			new string[] { "SCAR", "3000", "scar", "40", "8" },
			new string[] { "M16", "2000", "m16", "34", "9" },
			new string[] { "AUG", "4500", "aug", "42", "10" },
		},
		new string[][]
		{
			new string[] { "Glock", "0", "glock", "15", "6" },
			new string[] { "USP", "500", "usp", "18", "6" },
			new string[] { "Desert Eagle", "1500", "deagle", "35", "3" },
			new string[] { "Revolver", "900", "revolver", "30", "2" },
		},
		new string[][]
		{
			new string[] { "Grenade", "300", "grenade", "80", "1" },
			new string[] { "M249", "2500", "m249", "32", "14" },
			new string[] { "RPG", "5000", "rpg", "120", "1" },
		},
		new string[][]
		{
			new string[] { "Soldier", "0", "soldier", "100", "5" },
			new string[] { "Sniper", "2000", "sniper", "80", "6" },
			new string[] { "Commando", "3500", "commando", "150", "4" },
		},
	};

	// {model, life, speed} of a character.
	public static string[] getCharacterData(int equitmentID)
	{
		string[] data = ItemFullData[3][equitmentID];
		return new string[] { data[ITEM_ORDER_RES], data[ITEM_ORDER_POWER], data[ITEM_ORDER_SPEED] };
	}
}
