/// <summary>
/// Inventory kinds; its only value, Weapons, is 0 and the default.
/// </summary>
public enum InventoryType
{
	Weapons
}
