/*
 * Holds the game's shared static state (shop stock and item status, the player's money and
 * equipment, new-item marks and per-tab achievements) and saves parts of it to a text file. Awake
 * sets the instance and calls readFile, which writes saved rows over the defaults. storeData and
 * checkSpecialArchievements only encode a part into saveData, and only writeFile puts saveData on
 * disk. Parts read at start stay in saveData and are written back unchanged unless stored again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The game's shared state and build settings. The player's part is kept in one plain-text save,
/// one line a part ("Name=row;row", each row a comma list), read back when the game starts.
/// </summary>
[Serializable]
public class ConstInstance : MonoBehaviour
{
	/// <summary>
	/// Set by Awake; PlaySound reads the audio source and clips through it, so it fails until Awake
	/// has run.
	/// </summary>
	public static ConstInstance instance;
	public LevelLoadFade levelLoadFade;
	public AudioSource audioSource;
	// 0 a click, 1 back.
	public AudioClip[] uiSounds;

	public static string bundleVersion = "1.0.0";
	public static int bundleVersionCode = 1;
	// The locale, 0 to 4; it indexes the policy texts.
	public static int buildLocal = 0;
	public static int operatorChannel = 0;
	public static bool useAdMob;
	public static bool useAdwo;
	public static bool useUmeng;
	public static bool useDianJinOfferWall;
	public static bool useDianJinOfferBanner;
	public static bool useYijifenOfferWall;
	public static bool useTNKOfferWall;
	public static bool useTapJoy;
	public static bool showAdMobDebug;
	public static bool isFlurryInit;

	// StoreItemData[tab][storeIndex] = {equipmentID, (int)ItemStatus}
	public static int[][][] StoreItemData = new int[][][]
	{
		new int[][] { new int[] { 1, 2 }, new int[] { 0, 2 }, new int[] { 3, 1 }, new int[] { 2, 2 }, new int[] { 5, 0 }, new int[] { 4, 2 } },
		new int[][] { new int[] { 2, 1 }, new int[] { 0, 2 }, new int[] { 3, 1 }, new int[] { 1, 0 } },
		new int[][] { new int[] { 1, 1 }, new int[] { 0, 2 }, new int[] { 2, 0 } },
		new int[][] { new int[] { 0, 2 }, new int[] { 2, 1 }, new int[] { 1, 1 } },
	};
	public static PlayerInfo playerInfo = new PlayerInfo { EquipmentIndex = new int[] { 5, 1, 1, 0 }, money = 1500 };
	public static int[] GunShopTryItemIndex = new int[] { 2, 0, 0, 1 };
	public static bool openTrainingfromStore;
	// GunRemindData[tab][storeIndex]: 0 none, 1 new, 2 seen.
	public static int[][] GunRemindData = Array.ConvertAll(StoreItemData, tab => new int[tab.Length]);
	// One per shop tab: 1 once every item of that tab is bought.
	public static int[] specialArchievements = new int[4];
	/// <summary>
	/// Encoded parts by name. Each name is kept once, so storing a part again replaces its line.
	/// </summary>
	static Dictionary<string, string> saveData = new Dictionary<string, string>();

	public void Awake()
	{
		instance = this;
		readFile();
	}

	public static void PlaySound(int index)
	{
		instance.audioSource.PlayOneShot(instance.uiSounds[index]);
	}

	public static void setAllNewGunRemindData()
	{
		for (int i = 0; i < StoreItemData.Length; i++)
		{
			for (int j = 0; j < StoreItemData[i].Length; j++)
			{
				// Only items that are not locked and have no mark yet become new; seen marks (2)
				// are kept.
				if (StoreItemData[i][j][1] != (int)ItemStatus.Locked && GunRemindData[i][j] == 0)
				{
					GunRemindData[i][j] = 1;
				}
			}
		}
	}

	public static void checkSpecialArchievements()
	{
		for (int i = 0; i < specialArchievements.Length; i++)
		{
			// A tab's flag is set once every item in it is Bought and is never cleared here.
			if (Array.TrueForAll(StoreItemData[i], item => item[1] == (int)ItemStatus.Bought))
			{
				specialArchievements[i] = 1;
			}
		}
		// A single row, such as "1,0,0,0".
		saveData["Archievements"] = join(new int[][] { specialArchievements });
	}

	public static void storeData(StoreDataType type, bool isStore)
	{
		// When isStore is false, nothing is stored.
		if (!isStore)
		{
			return;
		}
		// The remind marks are stored for GunRemind and for any type other than the two below.
		int[][] data = GunRemindData;
		if (type == StoreDataType.Equipments)
		{
			// Only the status column is kept, one row per tab; the defaults give
			// "2,2,1,2,0,2;1,2,1,0;1,2,0;2,1,1".
			data = Array.ConvertAll(StoreItemData, tab => Array.ConvertAll(tab, item => item[1]));
		}
		else if (type == StoreDataType.PlayerInfo)
		{
			// Money, then the equipped store index of each tab; the defaults give "1500;5,1,1,0".
			data = new int[][] { new int[] { playerInfo.money }, playerInfo.EquipmentIndex };
		}
		// The key is the enum name, which readFile matches when it reads the file back.
		saveData[type.ToString()] = join(data);
	}

	public static void writeFile()
	{
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, string> part in saveData)
		{
			lines.Add(part.Key + "=" + part.Value);
		}
		// Replaces the whole file with the current parts.
		File.WriteAllLines(savePath(), lines);
		if (Debug.isDebugBuild)
		{
			Debug.Log("ConstInstance writeFile " + savePath());
		}
	}

	public static void readFile()
	{
		if (!File.Exists(savePath()))
		{
			return;
		}
		foreach (string line in File.ReadAllLines(savePath()))
		{
			// Splits at every '='; the lines written here contain only one.
			string[] part = line.Split('=');
			// Every line is parsed before its name is checked, so a number that fails to parse
			// stops the read even under an unknown name.
			int[][] data = Array.ConvertAll(part[1].Split(';'), row => Array.ConvertAll(row.Split(','), int.Parse));
			saveData[part[0]] = part[1];
			if (part[0] == "Equipments")
			{
				for (int i = 0; i < data.Length; i++)
				{
					for (int j = 0; j < data[i].Length; j++)
					{
						// Saved statuses replace the defaults by position; a shorter saved row
						// leaves the rest as they were, and a longer one throws.
						StoreItemData[i][j][1] = data[i][j];
					}
				}
			}
			else if (part[0] == "PlayerInfo")
			{
				playerInfo.money = data[0][0];
				playerInfo.EquipmentIndex = data[1];
			}
			else if (part[0] == "GunRemind")
			{
				// Replaces the whole array, so its shape comes from the file rather than from
				// StoreItemData.
				GunRemindData = data;
			}
			else if (part[0] == "Archievements")
			{
				specialArchievements = data[0];
			}
		}
	}

	static string savePath()
	{
		// Follows Application.persistentDataPath, which the host can set as a setting.
		return Path.Combine(Application.persistentDataPath, "save.txt");
	}

	static string join(int[][] data)
	{
		return string.Join(";", Array.ConvertAll(data, row => string.Join(",", row)));
	}
}
