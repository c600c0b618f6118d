/// <summary>
/// Selects which part storeData encodes; each name is also that part's key in the save file.
/// </summary>
public enum StoreDataType
{
	Equipments,
	PlayerInfo,
	GunRemind
}
