/// <summary>
/// A shop item's state, stored as its number: Locked 0, OnSale 1, Bought 2.
/// </summary>
public enum ItemStatus
{
	Locked,
	OnSale,
	Bought
}
