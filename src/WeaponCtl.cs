using UnityEngine;

/// <summary>
/// The upgrade page's weapon model, a blank placeholder named after the weapon.
/// </summary>
[System.Serializable]
public class WeaponCtl : MonoBehaviour
{
	public GameObject weaponObject;
	public int[] updateData;

	public void setWeapon(string resPath, string weaponName, int[] updateData)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("WeaponCtl setWeapon " + resPath);
		}
		Destroy(weaponObject);
		weaponObject = new GameObject(weaponName);
		weaponObject.transform.parent = transform;
		this.updateData = updateData;
	}
}
