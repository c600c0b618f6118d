[System.Serializable]
public class PlayerInfo
{
	// The equipped item of each shop tab, as a store index.
	public int[] EquipmentIndex;
	public int money;
}
