/// <summary>
/// 0 is any other item (weapons), which shows its attack power.
/// </summary>
public enum InventoryItemType
{
	Consumable = 1,
	MrBigguns
}
