using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// The shop's 3-D preview: the character, its animator and the weapon in its hand. Models and
/// weapons are blank placeholders named after their resources.
/// </summary>
[System.Serializable]
public class CharacterControl : MonoBehaviour
{
	public GameObject characterModel;
	public GameObject weaponObject;
	public string saveGunResPath;
	public string animatorController;
	public int characterLife;
	public int characterSpeed;
	private int weaponType;
	private int weaponID;
	private int weaponItemIndex;

	public void createCharacterModel(string modelName, int life, int speed)
	{
		Destroy(characterModel);
		characterModel = createPart(modelName);
		characterLife = life;
		characterSpeed = speed;
	}

	public void setAnimatorControllerAndWeapon(int type, int equitmentID, int itemIndex)
	{
		weaponType = type;
		weaponID = equitmentID;
		weaponItemIndex = itemIndex;
		string res = LevelData.ItemFullData[type][equitmentID][LevelData.ITEM_ORDER_RES];
		animatorController = "Animator/Weapon" + type;
		saveGunResPath = "Weapon/" + res;
		Destroy(weaponObject);
		weaponObject = createPart(res);
	}

	// {damage, fire rate} of the shown weapon.
	public int[] getWeaponUpdateData()
	{
		string[] data = LevelData.ItemFullData[weaponType][weaponID];
		return new int[] { UnityBuiltins.parseInt(data[LevelData.ITEM_ORDER_POWER]), UnityBuiltins.parseInt(data[LevelData.ITEM_ORDER_SPEED]) };
	}

	public void updateWeapon()
	{
		setAnimatorControllerAndWeapon(weaponType, weaponID, weaponItemIndex);
	}

	GameObject createPart(string partName)
	{
		GameObject part = new GameObject(partName);
		part.transform.parent = transform;
		return part;
	}
}
